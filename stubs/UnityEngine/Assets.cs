// Stand-in for UnityEngine's assets and Resources: blank placeholders named after their path, textures that keep real pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		// Set by the player: called on each blank prefab made for a path, to give it the project classes a prefab file would carry.
		public static Action<string, GameObject> PrefabMade;

		static Resources() { EngineLoop.Resetting += () => cache.Clear(); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		/// <summary>
		/// A path with no asset still gets a blank placeholder, cached per type and path, unlike
		/// Unity, where Resources.Load returns null when nothing is found; only a null or empty
		/// path gives null here.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string key = type.FullName + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found != null) return found;
			Object made = Placeholder(path, type);
			cache[key] = made;
			return made;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(Path.GetFileName(path), true) { isPlaceholder = true };
				if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) go.AddComponent(type);
				if (PrefabMade != null) PrefabMade(path, go);
				return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
			var o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
		/// <summary>
		/// Finishes at once, unlike Unity, where the returned operation completes over later
		/// frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	// Keeps real pixels (white when made), so painting can be seen.
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D() : this(4, 4) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}

		public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "whiteTexture" }; } }
		/// <summary>
		/// Out-of-range coordinates always clamp here and wrapMode is ignored, unlike Unity, where
		/// a Repeat wrap mode makes them repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Takes the nearest pixel with no blending, unlike Unity, which interpolates between
		/// neighbouring pixels; coordinates outside 0..1 always wrap.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(Mathf.Repeat(u, 1f) * width), (int)(Mathf.Repeat(v, 1f) * height)); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int w, int h) { var r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Resize(int w, int h) { width = w; height = h; pixels = Enumerable.Repeat(Color.white, w * h).ToArray(); }

		// A blank render reads back blank pixels.
		public void ReadPixels(Rect source, int destX, int destY) { for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.clear); }

		// A real PNG of the pixels (RGBA, top row first).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
			}
			var packed = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1))); }
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(body, 0, body.Length);
			s.Write(BigEndian((int)~crc), 0, 4);
		}
	}

	// Nothing is drawn into it.
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
		}

		/// <summary>
		/// pixelsPerUnit is ignored, unlike Unity; bounds always use 100 pixels per unit.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a shader, unlike Unity, which returns null for a name it does not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { name = source.name; shader = source.shader; props = new Dictionary<string, object>(source.props); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string p, Color c) { props[p] = c; }
		public Color GetColor(string p) { object v; return props.TryGetValue(p, out v) ? (Color)v : Color.white; }
		public void SetTexture(string p, Texture t) { props[p] = t; }
		public Texture GetTexture(string p) { object v; return props.TryGetValue(p, out v) ? (Texture)v : null; }
		public void SetFloat(string p, float f) { props[p] = f; }
		public float GetFloat(string p) { object v; return props.TryGetValue(p, out v) ? (float)v : 0f; }
		public void SetTextureOffset(string p, Vector2 o) { props[p + "_ST_Offset"] = o; }
		public Vector2 GetTextureOffset(string p) { object v; return props.TryGetValue(p + "_ST_Offset", out v) ? (Vector2)v : Vector2.zero; }
		public bool HasProperty(string p) { return props.ContainsKey(p); }
	}

	// A blank mesh has unit-cube bounds.
	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports one second, unlike Unity, which gives the clip's real length.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public class AnimationClip : Object
	{
		public float length { get { return 1f; } }
		// A blank clip moves nothing.
		public void SampleAnimation(GameObject go, float time) { }
	}

	public class TextAsset : Object
	{
		public string text { get; set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

	public static class Application
	{
		// Set by the player: the data folder where records are kept.
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		static Application() { EngineLoop.Resetting += () => internetReachability = NetworkReachability.NotReachable; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		/// <summary>
		/// Only sends OnApplicationQuit to live behaviours and frames keep running afterwards,
		/// unlike Unity, which shuts the player down.
		/// </summary>
		public static void Quit() { EngineLoop.Broadcast("OnApplicationQuit", null); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
