using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent for each TapGesture that the gesture recognizer reports.
	/// </summary>
	public class TapGestureSignal : Signal<TapGesture>
	{
	}
}
