// Stand-in for UnityEngine.Input: the mouse, touches and keys that the player sets for each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
		public float deltaTime { get { return Time.deltaTime; } }
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), pulse = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; }

		static Input()
		{
			multiTouchEnabled = true;
			EngineLoop.AfterFrame += EndFrame;
			EngineLoop.Resetting += () =>
			{
				for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
				keys.Clear(); keysDown.Clear(); keysUp.Clear(); pulse.Clear();
				current = new Touch[0];
				mousePosition = Vector3.zero;
				multiTouchEnabled = true;
			};
		}

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static int touchCount { get { return multiTouchEnabled ? current.Length : Mathf.Min(1, current.Length); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches { get { return current.Take(touchCount).ToArray(); } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0 || held.Any(b => b); } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down.Any(b => b); } }

		// Player: the mouse for the next frame; a change of the button gives Down or Up for that frame.
		public static void SetMouse(Vector3 position, bool pressed, int button = 0)
		{
			mousePosition = position;
			if (held[button] == pressed) return;
			held[button] = pressed;
			if (pressed) down[button] = true; else up[button] = true;
		}

		// Player: the touches for the next frame; the mouse follows the first, as on a device.
		public static void SetTouches(params Touch[] touches)
		{
			current = touches ?? new Touch[0];
			if (current.Length > 0) SetMouse(current[0].position, current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled);
		}

		// Player: presses or releases a key for the next frame.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys.Add(key)) keysDown.Add(key);
			if (!pressed && keys.Remove(key)) keysUp.Add(key);
		}

		// Player: a key pressed for the next frame and released after it (the device back key).
		public static void SetKeyDown(KeyCode key)
		{
			SetKey(key, true);
			pulse.Add(key);
		}

		// After a frame: Down and Up are over, pulsed keys are let go, ended touches go and the rest stay still.
		static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear();
			keysUp.Clear();
			foreach (KeyCode k in pulse) SetKey(k, false);
			pulse.Clear();
			current = current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
		}
	}
}
