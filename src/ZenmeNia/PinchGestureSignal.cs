using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent for each PinchGesture that the gesture recognizer reports.
	/// </summary>
	public class PinchGestureSignal : Signal<PinchGesture>
	{
	}
}
