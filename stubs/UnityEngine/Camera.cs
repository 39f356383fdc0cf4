// Stand-in for UnityEngine.Camera and Screen: a 1024 x 768 screen; perspective and orthographic projection, nothing drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public RenderTexture targetTexture { get; set; }

		static Camera() { EngineLoop.Resetting += () => all.Clear(); }
		public Camera() { all.Add(this); }

		public static Camera main
		{
			get { return all.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
		}

		public static Camera[] allCameras { get { return all.Where(c => c != null && c.isActiveAndEnabled).ToArray(); } }
		/// <summary>
		/// Always the fixed screen's width over height and read-only, unlike Unity, where aspect
		/// can be set and follows the camera's viewport rect or target texture; pixelWidth and
		/// pixelHeight likewise ignore both here.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float Scale { get { return orthographicSize / (Screen.height / 2f); } }
		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			if (orthographic) return new Vector3(v.x / Scale + Screen.width / 2f, v.y / Scale + Screen.height / 2f, v.z);
			float h = v.z * TanHalf;
			if (Mathf.Abs(h) < 1E-06f) h = 1E-06f;
			return new Vector3((v.x / (h * aspect) + 1f) * Screen.width / 2f, (v.y / h + 1f) * Screen.height / 2f, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float dx = screen.x - Screen.width / 2f, dy = screen.y - Screen.height / 2f;
			Vector3 local;
			if (orthographic) local = new Vector3(dx * Scale, dy * Scale, screen.z);
			else
			{
				float h = screen.z * TanHalf;
				local = new Vector3(dx / (Screen.width / 2f) * h * aspect, dy / (Screen.height / 2f) * h, screen.z);
			}
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 s = WorldToScreenPoint(world);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }

		// Nothing is drawn.
		public void Render() { }
	}
}
