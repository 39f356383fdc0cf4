// The player: plays a scene of the game on the engine stand-in, driven by a script of commands; prints the log and a dump.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var rest = new List<string>();
			string data = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else rest.Add(args[i]);
			}
			if (rest.Count < 1)
			{
				Console.Error.WriteLine("usage: dotnet run --project player -- SCENE [SCRIPT] [--data DIR]");
				return 2;
			}
			Runner.Start(rest[0], data);
			var shown = new StringBuilder();
			foreach (string line in rest.Count > 1 ? File.ReadAllLines(rest[1]) : new string[0])
			{
				string output = Runner.Execute(line);
				if (output != "") shown.AppendFormat(CultureInfo.InvariantCulture, "== {0} at {1:F2} ==\n{2}", line.Trim(), Time.time, output);
			}
			Application.Quit();
			foreach (string l in Debug.lines) Console.WriteLine(l);
			Console.Write(shown);
			Console.WriteLine("== dump ==");
			Console.Write(Runner.Dump());
			return 0;
		}
	}

	public static class Runner
	{
		class Miss : Exception { public Miss(string m) : base(m) { } }

		static Assembly game;
		public static string DataDir { get; private set; }

		// A class of the game (or an engine stand-in) by full name; null, with a log line, while it is not in the build.
		public static Type FindType(string name)
		{
			if (game == null) { try { game = Assembly.Load("Game"); } catch (Exception) { } }
			Type t = (game != null ? game.GetType(name) : null) ?? typeof(GameObject).Assembly.GetType(name);
			if (t == null) Debug.LogWarning("player: no class " + name + " in the build; skipped");
			return t;
		}

		// A fresh engine, the data folder (a new temporary one when null), the app's root object, then the scene.
		public static void Start(string scene, string dataDir = null)
		{
			EngineLoop.Reset();
			NewProcess();
			DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataDir);
			Application.persistentDataPath = DataDir;
			Debug.echo = false;
			SceneManager.SceneBuilder = Tables.BuildScene;
			Resources.PrefabMade = Tables.PrefabMade;
			var main = new GameObject("TallenorMainController");
			main.SetActive(false);
			Type t = FindType("ZenmeNia.TallenorMainController");
			if (t != null) main.AddComponent(t);
			Object.DontDestroyOnLoad(main);
			SceneFile.Fill(main);
			main.SetActive(true);
			Load(scene);
		}

		// As in a new process, the game's singletons (static fields of their own class) are not made yet.
		static void NewProcess()
		{
			FindType("ZenmeNia.TallenorMainController");
			if (game == null) return;
			foreach (Type t in game.GetTypes().Where(x => !x.ContainsGenericParameters))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
				}
			}
		}

		// The load happens at the end of the first frame; the second runs the new scene's Start and Update.
		static void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			EngineLoop.Frame();
			EngineLoop.Frame();
		}

		// Runs one script line; returns what it shows (dump, prefs), else "".
		public static string Execute(string line)
		{
			int hash = line.IndexOf('#');
			line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			if (line == "") return "";
			Debug.Log("> " + line);
			List<string> a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
			string rest = line.Substring(line.IndexOf(a[0]) + a[0].Length).Trim().Trim('"');
			int i = 1;
			try
			{
				switch (a[0])
				{
					case "wait": EngineLoop.Run(Num(a[1])); break;
					case "click": Click(Need(rest)); break;
					case "drag": GameObject go = Need(a[i++]); GameObject target; Vector2 to = Point(a, ref i, out target); Drag(go, to, target, i < a.Count ? Num(a[i]) : 0f); break;
					case "tap": Vector2 p = Point(a, ref i); Tap(p); break;
					case "swipe": Fingers(new[] { Point(a, ref i) }, new[] { Point(a, ref i) }, 10); break;
					case "pinch": Pinch(Num(a[1])); break;
					case "back": Input.SetKeyDown(KeyCode.Escape); EngineLoop.Frame(); break;
					case "popup": Popup(rest); EngineLoop.Frame(); break;
					case "scene": Load(rest); break;
					case "dump": return Dump(rest == "" ? null : rest);
					case "prefs": return Prefs();
					default: throw new Miss("unknown command");
				}
			}
			catch (Miss e) { Debug.LogError("player: " + line + ": " + e.Message); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
			return "";
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// The named active object (a path with '/' as GameObject.Find); of several, the last in dump order (the top-most).
		public static GameObject Find(string name)
		{
			if (name.Contains("/")) return GameObject.Find(name);
			Transform t = Object.FindObjectsOfType<Transform>().LastOrDefault(x => x.name == name && x.gameObject.activeInHierarchy);
			return t != null ? t.gameObject : null;
		}

		static GameObject Need(string name)
		{
			GameObject go = Find(name);
			if (go == null) throw new Miss("no active object '" + name + "'");
			return go;
		}

		// Where the object is on screen: through its canvas's camera (or an orthographic one) under a Canvas, else Camera.main.
		public static Vector2 ScreenPoint(GameObject go) { return ScreenPoint(go, go.transform.position); }

		// A world point on the screen through the object's camera.
		static Vector2 ScreenPoint(GameObject go, Vector3 world)
		{
			Canvas canvas = go.GetComponentInParent<Canvas>();
			Camera cam = canvas == null ? Camera.main : canvas.worldCamera != null ? canvas.worldCamera : Camera.allCameras.FirstOrDefault(c => c.orthographic);
			return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world;
		}

		static Vector2 Point(List<string> a, ref int i) { GameObject named; return Point(a, ref i, out named); }

		static Vector2 Point(List<string> a, ref int i, out GameObject named)
		{
			float x, y;
			named = null;
			if (i >= a.Count) throw new Miss("a point is missing");
			if (i + 1 < a.Count && float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(a[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) { i += 2; return new Vector2(x, y); }
			named = Need(a[i++]);
			return ScreenPoint(named);
		}

		static PointerEventData Pointer(GameObject go, Vector2 at)
		{
			return new PointerEventData(EventSystem.current) { position = at, pressPosition = at, pointerPress = go, pointerEnter = go, clickCount = 1 };
		}

		// Pointer down in one frame; up and click in the next.
		static void Click(GameObject go)
		{
			Vector2 at = ScreenPoint(go);
			PointerEventData e = Pointer(go, at);
			Input.SetMouse(at, true);
			bool handled = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler) != null;
			EngineLoop.Frame();
			Input.SetMouse(at, false);
			handled |= ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler) != null;
			handled |= ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler) != null;
			if (!handled) Debug.LogWarning("player: click " + go.name + ": nothing handles it");
			EngineLoop.Frame();
		}

		// Down and begin-drag; ten drag steps, a frame each; held there `hold` seconds; up, drop on the target object (when a name was given) and end-drag.
		static void Drag(GameObject go, Vector2 to, GameObject target, float hold)
		{
			Vector2 from = ScreenPoint(go);
			PointerEventData e = Pointer(go, from);
			e.pointerDrag = go;
			e.dragging = true;
			Input.SetMouse(from, true);
			ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
			ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.beginDragHandler);
			EngineLoop.Frame();
			for (int s = 1; s <= 10; s++)
			{
				Vector2 p = Vector2.Lerp(from, to, s / 10f);
				e.delta = p - e.position;
				e.position = p;
				Input.SetMouse(p, true);
				ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.dragHandler);
				EngineLoop.Frame();
			}
			if (hold > 0f) EngineLoop.Run(hold);
			e.delta = Vector2.zero;
			e.dragging = false;
			Input.SetMouse(to, false);
			ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
			if (target != null) ExecuteEvents.ExecuteHierarchy(target, e, ExecuteEvents.dropHandler);
			ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.endDragHandler);
			EngineLoop.Frame();
		}

		// A touch: the fingers' tap, and pointer down, up and click on the UI graphic under it, as the engine's UI raycast finds it.
		static void Tap(Vector2 p)
		{
			GameObject ui = UiAt(p);
			PointerEventData e = ui != null ? Pointer(ui, p) : null;
			if (ui != null) ExecuteEvents.ExecuteHierarchy(ui, e, ExecuteEvents.pointerDownHandler);
			Fingers(new[] { p }, new[] { p }, 0);
			if (ui == null) return;
			ExecuteEvents.ExecuteHierarchy(ui, e, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.ExecuteHierarchy(ui, e, ExecuteEvents.pointerClickHandler);
		}

		// The last made active raycast target on a canvas whose rect holds the screen point.
		static GameObject UiAt(Vector2 p)
		{
			foreach (Graphic g in Object.FindObjectsOfType<Graphic>().Reverse())
			{
				if (!g.enabled || !g.raycastTarget || g.rectTransform == null || g.canvas == null || !g.gameObject.activeInHierarchy) continue;
				Rect r = g.rectTransform.rect;
				Vector2 at = ScreenPoint(g.gameObject), corner = ScreenPoint(g.gameObject, g.transform.TransformPoint(new Vector3(r.xMax, r.yMax, 0f)));
				Vector2 half = new Vector2(Mathf.Abs(corner.x - at.x), Mathf.Abs(corner.y - at.y));
				if (Mathf.Abs(p.x - at.x) <= half.x && Mathf.Abs(p.y - at.y) <= half.y) return g.gameObject;
			}
			return null;
		}

		// Two fingers 200 px apart about the screen's centre, moved apart by d px (together when negative).
		static void Pinch(float d)
		{
			var c = new Vector2(Screen.width / 2f, Screen.height / 2f);
			var half = new Vector2(100f, 0f);
			var move = new Vector2(d / 2f, 0f);
			Fingers(new[] { c - half, c + half }, new[] { c - half - move, c + half + move }, 10);
		}

		// Touches for each finger: Began at from, `steps` frames Moved towards to, then Ended at to; one frame each.
		static void Fingers(Vector2[] from, Vector2[] to, int steps)
		{
			Vector2[] at = (Vector2[])from.Clone();
			for (int s = 0; s <= steps + 1; s++)
			{
				var touches = new Touch[from.Length];
				for (int f = 0; f < from.Length; f++)
				{
					Vector2 p = s == 0 ? from[f] : Vector2.Lerp(from[f], to[f], Mathf.Min(1f, s / (float)Mathf.Max(1, steps)));
					TouchPhase phase = s == 0 ? TouchPhase.Began : s > steps ? TouchPhase.Ended : TouchPhase.Moved;
					touches[f] = new Touch { fingerId = f, position = p, deltaPosition = p - at[f], phase = phase, tapCount = 1 };
					at[f] = p;
				}
				Input.SetTouches(touches);
				EngineLoop.Frame();
			}
		}

		// TallenorMainController.ShowPopup(name, NonMasked), by reflection.
		static void Popup(string name)
		{
			Type main = FindType("ZenmeNia.TallenorMainController");
			MethodInfo m = main == null ? null : main.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == "ShowPopup" && x.GetParameters().Length >= 2 && x.GetParameters()[0].ParameterType == typeof(string));
			if (m == null) throw new Miss("no TallenorMainController.ShowPopup(string, mask) in the build");
			ParameterInfo[] ps = m.GetParameters();
			Type mask = ps[1].ParameterType;
			object nonMasked = mask.IsEnum ? Enum.Parse(mask, "NonMasked")
				: mask.GetField("NonMasked", BindingFlags.Public | BindingFlags.Static) != null ? mask.GetField("NonMasked").GetValue(null) : mask.GetProperty("NonMasked").GetValue(null);
			m.Invoke(null, new[] { name, nonMasked }.Concat(ps.Skip(2).Select(x => x.HasDefaultValue ? x.DefaultValue : null)).ToArray());
		}

		// The active hierarchy (or the part under the named object): one object a line, indented by depth.
		public static string Dump(string under = null)
		{
			var sb = new StringBuilder();
			IEnumerable<Transform> tops = under == null ? Object.FindObjectsOfType<Transform>().Where(t => t.parent == null) : new[] { Need(under).transform };
			foreach (Transform t in tops) Dump(sb, t, 0);
			return sb.ToString();
		}

		static void Dump(StringBuilder sb, Transform t, int depth)
		{
			GameObject go = t.gameObject;
			if (!go.activeSelf) return;
			Vector3 w = t.position;
			Vector2 s = ScreenPoint(go);
			sb.Append(' ', depth * 2).Append(go.name).Append(go.GetComponentInParent<Canvas>() != null ? " [" + F(s.x) + "," + F(s.y) + "]" : " (" + F(w.x) + "," + F(w.y) + "," + F(w.z) + ")");
			foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) sb.Append(" | ").Append(Show(c));
			sb.Append('\n');
			foreach (Transform child in t) Dump(sb, child, depth + 1);
		}

		// What a screenshot would show of a component.
		static string Show(Component c)
		{
			string s = c.GetType().Name;
			var b = c as Behaviour;
			if (b != null && !b.enabled) s += " off";
			var image = c as Image;
			if (image != null) s += " sprite=" + Name(image.sprite) + Alpha(image.color) + (image.fillAmount < 1f ? " fill=" + F(image.fillAmount) : "") + Painted(image.sprite != null ? image.sprite.texture : null);
			var text = c as Text;
			if (text != null) s += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"" + Alpha(text.color);
			var sprite = c as SpriteRenderer;
			var r = c as Renderer;
			if (r != null && !r.enabled) s += " off";
			if (sprite != null) s += " sprite=" + Name(sprite.sprite) + Alpha(sprite.color) + Painted(sprite.sprite != null ? sprite.sprite.texture : null);
			else if (r != null)
			{
				Texture tex = r.sharedMaterial != null ? r.sharedMaterial.mainTexture : null;
				s += " tex=" + Name(tex) + Painted(tex as Texture2D);
			}
			var ps = c as ParticleSystem;
			if (ps != null && ps.isPlaying) s += " playing";
			var cam = c as Camera;
			if (cam != null && cam.orthographic) s += " ortho";
			var animator = c as Animator;
			if (animator != null) s += " controller=" + Name(animator.runtimeAnimatorController) + " state=" + (animator.CurrentState ?? "none");
			var animation = c as Animation;
			if (animation != null && animation.CurrentClip != null) s += " clip=" + animation.CurrentClip + (animation.isPlaying ? " playing" : "");
			return s;
		}

		static string F(float v) { return (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture); }
		static string Name(Object o) { return o != null ? o.name : "none"; }
		static string Alpha(Color c) { return c.a < 1f ? " a=" + F(c.a) : ""; }

		static string Painted(Texture2D t)
		{
			int n = t == null ? 0 : t.GetPixels().Count(p => Mathf.Abs(p.r - 1f) + Mathf.Abs(p.g - 1f) + Mathf.Abs(p.b - 1f) + Mathf.Abs(p.a - 1f) > 0.01f);
			return n > 0 ? " painted " + n : "";
		}

		// Every file in the data folder: its name, then its content.
		public static string Prefs()
		{
			var sb = new StringBuilder();
			foreach (string f in Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
			{
				sb.Append(Path.GetRelativePath(DataDir, f)).Append(": ").Append(File.ReadAllText(f).TrimEnd()).Append('\n');
			}
			return sb.ToString();
		}
	}
}
