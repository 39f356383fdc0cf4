using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent for each DragGesture that the gesture recognizer reports.
	/// </summary>
	public class DragGestureSignal : Signal<DragGesture>
	{
	}
}
