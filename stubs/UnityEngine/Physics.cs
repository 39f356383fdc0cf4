// Stand-in for UnityEngine's physics: colliders are boxes in their transform's space; raycasts hit the nearest enabled collider of an active object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		// Where the hit falls across the face of the box, 0..1 on each of the face's two axes.
		public Vector2 textureCoord { get; internal set; }
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; }

		protected Collider() { enabled = true; }

		// The box in the transform's space.
		internal abstract Bounds Box { get; }

		public Bounds bounds
		{
			get
			{
				Bounds box = Box;
				Vector3 min = Vector3.one * float.MaxValue, max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(box.center + Vector3.Scale(box.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) / 2f, max - min);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return enabled && gameObject.activeInHierarchy && Hit(ray, maxDistance, out hitInfo);
		}

		// Where the ray enters the box (a ray that starts inside misses, as in the engine).
		internal bool Hit(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds box = Box;
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int face = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-09f)
				{
					if (o[i] < box.min[i] || o[i] > box.max[i]) return false;
					continue;
				}
				float a = (box.min[i] - o[i]) / d[i], b = (box.max[i] - o[i]) / d[i];
				if (Mathf.Min(a, b) > near) { near = Mathf.Min(a, b); face = i; }
				far = Mathf.Min(far, Mathf.Max(a, b));
			}
			if (face < 0 || near > far || near < 0f || near > maxDistance) return false;
			Vector3 local = o + d * near;
			int u = face == 0 ? 2 : 0, v = face == 1 ? 2 : 1;
			// textureCoord is the fraction across the box face for every shape, where Unity gives
			// the mesh UV, and zero for a collider that is not a MeshCollider.
			hit = new RaycastHit { collider = this, distance = near, point = ray.GetPoint(near), textureCoord = new Vector2(Across(local, box, u), Across(local, box, v)) };
			return true;
		}

		static float Across(Vector3 p, Bounds box, int axis)
		{
			float size = box.size[axis];
			return size > 0f ? Mathf.Clamp01((p[axis] - box.min[axis]) / size) : 0.5f;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public BoxCollider() { size = Vector3.one; }
		internal override Bounds Box { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; }
		public SphereCollider() { radius = 0.5f; }
		/// <summary>
		/// The ray is tested against the cube around the sphere, so a ray near a corner hits here,
		/// though Unity's sphere test would miss it.
		/// </summary>
		internal override Bounds Box { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	// Upright (along y).
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; }
		public float height { get; set; }
		public CapsuleCollider() { radius = 0.5f; height = 2f; }
		/// <summary>
		/// This is also a box, so the capsule's rounded ends count as square corners.
		/// </summary>
		internal override Bounds Box { get { return new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
	}

	// The bounds of its mesh (else of its MeshFilter's mesh, else a unit cube).
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		internal override Bounds Box
		{
			get
			{
				MeshFilter filter = gameObject.GetComponents<MeshFilter>().FirstOrDefault();
				Mesh mesh = sharedMesh ?? (filter != null ? filter.sharedMesh : null);
				// Rays meet this box instead of the mesh's triangles, which Unity tests.
				return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

		// Every enabled collider of an active object in the layers that the ray enters, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, maxDistance, out hit)) hits.Add(hit);
			}
			// The hits come sorted nearest first, an order Unity's RaycastAll does not promise.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	// The layers by name: the engine's built-in ones and those the project names.
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Background" };
		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
		public static int GetMask(params string[] layerNames) { return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | (1 << l)); }
	}
}
