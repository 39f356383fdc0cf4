// Stand-in for UnityEngine's renderers, particles and animation: nothing is drawn; plays are recorded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Renderers and mesh filters only hold state, and nothing is drawn.
	/// </summary>
	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool instanced;
		public bool enabled { get; set; }
		public int sortingOrder { get; set; }

		public Renderer() { enabled = true; }

		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
		public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }

		// The first use makes the renderer's own copies, as the engine does.
		public Material[] materials
		{
			get
			{
				if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
		/// <summary>
		/// Unity's bounds enclose the rendered mesh. Here the box is centred on the transform and
		/// sized by its lossy scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public SkinnedMeshRenderer() { sharedMesh = new Mesh(); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color = Color.white;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		/// <summary>
		/// Unity's mesh getter instances a copy on first access, but here mesh and sharedMesh are
		/// the same object.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	// Particles live 1 s after Play.
	public class ParticleSystem : Component
	{
		float playedAt = float.NegativeInfinity;
		bool stopped = true;
		public bool playOnAwake = true;

		internal override void Activated() { if (playOnAwake) Play(); }

		public bool isPlaying { get { return !stopped && Time.time - playedAt < 1f; } }
		public bool IsAlive() { return Time.time - playedAt < 1f; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }
		public void Play() { playedAt = Time.time; stopped = false; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { stopped = true; }
		public void Stop(bool withChildren) { Stop(); }
		public void Clear() { playedAt = float.NegativeInfinity; }
		public void Clear(bool withChildren) { Clear(); }
		// Rewinds to the given time (none of a blank system's particles live) and pauses.
		public void Simulate(float t) { Clear(); Stop(); }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class AnimationClipPair
	{
		public AnimationClip originalClip;
		public AnimationClip overrideClip;
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClipPair[] clips { get; set; }
		public AnimatorOverrideController() { clips = new AnimationClipPair[0]; }
	}
}
