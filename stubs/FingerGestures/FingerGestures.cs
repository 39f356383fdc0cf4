// Stand-in for FingerGestures' recognizers: a component that turns the player's touches (or the mouse as one finger) into gestures.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Each frame: a finger-down event per new finger; one finger moved beyond a few pixels drags (Started, Updated per move,
// Ended on release); one finger let go before that taps; two fingers pinch (Delta = change of their distance per frame).
public class FingerGestures : MonoBehaviour
{
	const float DragThreshold = 5f;
	public static FingerGestures Instance { get; private set; }
	public event Action<FingerDownEvent> OnFingerDown;
	public event Action<TapGesture> OnTap;
	public event Action<DragGesture> OnDrag;
	public event Action<PinchGesture> OnPinch;

	DragGesture drag;
	PinchGesture pinch;
	bool pressed, multi;
	Vector2 start, last;
	float gap = -1f;

	void Awake() { Instance = this; }
	void OnDestroy() { if (Instance == this) Instance = null; }

	void Update()
	{
		List<Touch> fingers = Fingers();
		foreach (Touch t in fingers.Where(t => t.phase == TouchPhase.Began)) Raise(OnFingerDown, new FingerDownEvent { Position = t.position });
		List<Touch> held = fingers.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled).ToList();
		if (fingers.Count == 0) { EndDrag(); EndPinch(); pressed = false; return; }
		if (!pressed) { pressed = true; multi = false; start = last = fingers[0].position; }
		if (held.Count >= 2)
		{
			multi = true;
			EndDrag();
			Pinch(held[0].position, held[1].position);
			return;
		}
		EndPinch();
		if (!multi) Move(fingers[0].position);
		if (held.Count > 0) return;
		if (drag != null) EndDrag();
		else if (!multi) Raise(OnTap, new TapGesture { Position = fingers[0].position, StartPosition = start });
		pressed = false;
	}

	// The touches of this frame; without any, the mouse's left button as finger 0.
	static List<Touch> Fingers()
	{
		if (Input.touchCount > 0) return Input.touches.ToList();
		var fingers = new List<Touch>();
		TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : Input.GetMouseButtonUp(0) ? TouchPhase.Ended : TouchPhase.Moved;
		if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) fingers.Add(new Touch { position = Input.mousePosition, phase = phase });
		return fingers;
	}

	void Move(Vector2 position)
	{
		if (drag == null && (position - start).magnitude > DragThreshold)
		{
			drag = new DragGesture { StartPosition = start, Position = position, DeltaMove = position - start, Phase = ContinuousGesturePhase.Started };
			Raise(OnDrag, drag);
		}
		else if (drag != null && position != last)
		{
			drag.Phase = ContinuousGesturePhase.Updated;
			drag.DeltaMove = position - last;
			drag.Position = position;
			Raise(OnDrag, drag);
		}
		last = position;
	}

	void EndDrag()
	{
		if (drag == null) return;
		drag.Phase = ContinuousGesturePhase.Ended;
		drag.DeltaMove = Vector2.zero;
		Raise(OnDrag, drag);
		drag = null;
	}

	void Pinch(Vector2 a, Vector2 b)
	{
		float distance = Vector2.Distance(a, b);
		if (gap >= 0f && distance != gap)
		{
			if (pinch == null) pinch = new PinchGesture { StartPosition = (a + b) / 2f, Phase = ContinuousGesturePhase.Started };
			else pinch.Phase = ContinuousGesturePhase.Updated;
			pinch.Delta = distance - gap;
			pinch.Position = (a + b) / 2f;
			Raise(OnPinch, pinch);
		}
		gap = distance;
	}

	void EndPinch()
	{
		gap = -1f;
		if (pinch == null) return;
		pinch.Phase = ContinuousGesturePhase.Ended;
		pinch.Delta = 0f;
		Raise(OnPinch, pinch);
		pinch = null;
	}

	static void Raise<T>(Action<T> handler, T gesture) { if (handler != null) handler(gesture); }
}
