// Stand-in for FingerGestures' gesture and finger event objects, as the recognizer hands them on.
using UnityEngine;

// Both names of the start phase (and of the end phase) that callers use stand for one value.
public enum ContinuousGesturePhase { None = 0, Started = 1, DidStart = Started, Updated = 2, Ended = 3, Finished = Ended }

public class Gesture
{
	public Vector2 Position { get; internal set; }
	public Vector2 StartPosition { get; internal set; }
}

public class ContinuousGesture : Gesture
{
	public ContinuousGesturePhase Phase { get; internal set; }
}

public class DragGesture : ContinuousGesture
{
	// The move since the last event (at the start: since the finger went down).
	public Vector2 DeltaMove { get; internal set; }
}

public class PinchGesture : ContinuousGesture
{
	// The change of the distance between the two fingers since the last event, in pixels.
	public float Delta { get; internal set; }
}

public class TapGesture : Gesture { }

public class FingerDownEvent
{
	public Vector2 Position { get; internal set; }
}
