// Stand-in for the Unity engine's player loop: lifecycle messages, frames, Invoke, deferred Destroy; the player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> laterDestroy = new List<KeyValuePair<float, Object>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static float levelLoadTime;

		// Raised once a frame after coroutines and Invoke, before LateUpdate: tween libraries run here.
		public static event Action TweenUpdate;
		// Raised by Reset, so stand-ins drop their state.
		public static event Action Resetting;
		// Raised at the start of each frame, before Start and Update: the player sets input here.
		public static event Action BeforeFrame;
		// Raised at the end of each frame, after destruction: scene loads happen here.
		public static event Action AfterFrame;

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			if (BeforeFrame != null) BeforeFrame();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					object r = Message(b, "Start", null);
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
				}
			}
			Each(live, "Update");
			foreach (Coroutine c in live.SelectMany(b => b.coroutines).ToList()) c.Tick(false);
			foreach (Invocation i in invokes.Where(i => i.at <= Time.time + 1E-04f).ToList())
			{
				if (i.target == null || !i.target.isActiveAndEnabled) { invokes.Remove(i); continue; }
				if (i.repeat >= 0f) i.at += Mathf.Max(i.repeat, Time.FrameTime); else invokes.Remove(i);
				Message(i.target, i.method, null);
			}
			if (TweenUpdate != null) TweenUpdate();
			Each(Live(), "LateUpdate");
			foreach (Coroutine c in Live().SelectMany(b => b.coroutines).ToList()) c.Tick(true);
			foreach (var d in laterDestroy.Where(d => d.Key <= Time.time).ToList())
			{
				laterDestroy.Remove(d);
				Object.Destroy(d.Value);
			}
			// Objects destroyed from OnDestroy go in the same frame.
			while (pendingDestroy.Count > 0)
			{
				List<Object> batch = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (AfterFrame != null) AfterFrame();
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		// Drops every object and all engine state, for a fresh start.
		public static void Reset()
		{
			foreach (GameObject root in GameObject.roots.ToList()) DestroyNow(root);
			GameObject.roots.Clear();
			pendingDestroy.Clear();
			laterDestroy.Clear();
			invokes.Clear();
			Time.time = Time.unscaledTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			levelLoadTime = 0f;
			Random.InitState(12345);
			Debug.lines.Clear();
			if (Resetting != null) Resetting();
		}

		static List<MonoBehaviour> Live()
		{
			return GameObject.roots.ToList().SelectMany(r => r.transform.Walk(false)).Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
			{
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Message(b, message, null);
			}
		}

		// Calls a message method of any access on the component, as the engine does; exceptions are logged.
		public static object Message(Component target, string method, object arg)
		{
			MethodInfo m = FindMessage(target.GetType(), method);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		// The nearest declaration of the message in the type's line, looked up once per type and name.
		static MethodInfo FindMessage(Type type, string method)
		{
			var key = new KeyValuePair<Type, string>(type, method);
			MethodInfo m;
			if (messages.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			}
			messages[key] = m;
			return m;
		}

		internal static void Awaken(Component c)
		{
			var b = c as Behaviour;
			if (b == null)
			{
				if (!c.activated) { c.activated = true; c.Activated(); }
				return;
			}
			if (b.awoken) return;
			b.awoken = true;
			Message(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Message(b, "OnEnable", null); }
		}

		// The objects under go (go itself whatever its own flag) whose activeSelf is set.
		static IEnumerable<GameObject> Branch(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
			{
				if (!c.gameObject.activeSelf) continue;
				foreach (GameObject g in Branch(c.gameObject)) yield return g;
			}
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (GameObject g in Branch(go).ToList())
			{
				foreach (Component c in g.components.ToList())
				{
					var b = c as Behaviour;
					if (b == null) { if (active) Awaken(c); continue; }
					if (b.destroyed) continue;
					if (active && !b.awoken) Awaken(b);
					else if (active && b.enabled) Message(b, "OnEnable", null);
					else if (!active && b.awoken && b.enabled) Message(b, "OnDisable", null);
					var mb = b as MonoBehaviour;
					if (!active && mb != null) mb.StopAllCoroutines();
				}
			}
		}

		internal static void DestroyLater(Object o, float t) { laterDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o)); }

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Component c in go.components.ToList()) DestroyComponent(c, true);
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.transform.AttachParent(null);
				GameObject.roots.Remove(go);
				go.destroyed = true;
				return;
			}
			var comp = o as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) DestroyComponent(comp, false);
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c, bool withObject)
		{
			var b = c as Behaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Message(b, "OnDisable", null);
				Message(b, "OnDestroy", null);
			}
			var mb = c as MonoBehaviour;
			if (mb != null) mb.StopAllCoroutines();
			invokes.RemoveAll(i => i.target == c);
			if (!withObject) c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = b, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.target == b && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour b, string method) { return invokes.Any(i => i.target == b && i.method == method); }

		// Sends a message to every live behaviour, as the engine does for application events.
		public static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in Live()) Message(b, message, arg);
		}
	}

	public static class Debug
	{
		// Every log line of the run, each prefixed with the game time.
		public static readonly List<string> lines = new List<string>();
		public static bool echo;

		/// <summary>
		/// Unity writes to the console and player log; here a line only goes into lines, and to
		/// standard output when echo is set.
		/// </summary>
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is ignored, unlike Unity, where it marks the object the message
		/// belongs to.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		static void Write(string kind, object message)
		{
			string line = string.Format("[{0,7:F2}] {1}{2}", Time.time, kind, message);
			lines.Add(line);
			if (echo) Console.WriteLine(line);
		}
	}
}
