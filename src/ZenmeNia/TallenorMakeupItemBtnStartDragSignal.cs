using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent when a makeup item leaves the list to paint.
	/// </summary>
	public class TallenorMakeupItemBtnStartDragSignal : Signal<TallenorMakeupItemButton>
	{
	}
}
