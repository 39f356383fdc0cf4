// Stand-in for UnityEngine.Behaviour, MonoBehaviour, coroutines, yield instructions and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken, started, onEnableCalled;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy) EngineLoop.Message(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = EngineLoop.Message(this, methodName, value);
			return StartCoroutine((IEnumerator)result, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine, methodName);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.Runs(routine)).ToList()) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) c.Stop(); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal bool done, atEndOfFrame;
		float resumeAt = -1f, resumeAtReal = -1f;
		Coroutine waitFor;
		int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		// Resumes when what it waits for is over; atEndOfFrame says whether this is the end-of-frame pass.
		internal void Tick(bool endOfFrame)
		{
			if (done || endOfFrame != atEndOfFrame) return;
			if (!endOfFrame && (Time.frameCount < resumeFrame || (resumeAt >= 0f && Time.time + 1E-04f < resumeAt)
				|| (resumeAtReal >= 0f && Time.realtimeSinceStartup + 1E-04f < resumeAtReal) || (waitFor != null && !waitFor.done))) return;
			Step();
		}

		internal void Step()
		{
			resumeAt = resumeAtReal = -1f;
			waitFor = null;
			atEndOfFrame = false;
			while (!done)
			{
				if (owner == null || !owner.gameObject.activeInHierarchy) { Stop(); return; }
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForSecondsRealtime) resumeAtReal = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds;
				else if (y is WaitForEndOfFrame) { atEndOfFrame = true; resumeFrame = Time.frameCount; }
				else if (y is Coroutine) waitFor = (Coroutine)y;
				else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				return;
			}
		}
	}

	public static class Time
	{
		public const float FrameTime = 1f / 30f;
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// realtimeSinceStartup only mirrors unscaledTime, so it stays the same within a frame,
		/// unlike Unity, where it keeps advancing as real time passes.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// deltaTime here is always FrameTime times timeScale, and unscaledDeltaTime is always
		/// FrameTime, instead of the measured frame length Unity reports.
		/// </summary>
		public static float deltaTime { get { return FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return FrameTime; } }
		/// <summary>
		/// fixedDeltaTime is fixed to FrameTime and cannot be set in this stub, unlike Unity's
		/// settable fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return FrameTime; } }
		public static float timeSinceLevelLoad { get { return time - EngineLoop.levelLoadTime; } }
		public static int frameCount { get; internal set; }
	}
}
