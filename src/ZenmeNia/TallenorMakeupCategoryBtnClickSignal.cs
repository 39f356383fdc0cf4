using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent when a makeup tab is chosen.
	/// </summary>
	public class TallenorMakeupCategoryBtnClickSignal : Signal<TallenorMakeupCategoryButton>
	{
	}
}
