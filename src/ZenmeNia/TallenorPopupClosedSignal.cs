using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Carries the key of the popup that has just closed.
	/// </summary>
	public class TallenorPopupClosedSignal : Signal<string>
	{
	}
}
