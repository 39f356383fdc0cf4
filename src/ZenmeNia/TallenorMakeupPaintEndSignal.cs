using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent when a makeup item that was painting is let go.
	/// </summary>
	public class TallenorMakeupPaintEndSignal : Signal<TallenorMakeupCategory>
	{
	}
}
