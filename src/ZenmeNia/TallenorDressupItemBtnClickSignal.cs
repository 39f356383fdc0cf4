/*
 * Signal that passes the clicked dress-up item button to its listeners.
 */
using strange.extensions.signal.impl;

namespace ZenmeNia
{
	public class TallenorDressupItemBtnClickSignal : Signal<TallenorDressupItemButton>
	{
	}
}
