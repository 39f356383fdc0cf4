using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent for each FingerDownEvent that the gesture recognizer reports.
	/// </summary>
	public class DownEventSignal : Signal<FingerDownEvent>
	{
	}
}
