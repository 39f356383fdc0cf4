/*
 * Signal that passes the clicked dress-up category button to its listeners.
 */
using strange.extensions.signal.impl;

namespace ZenmeNia
{
	public class TallenorDressupCategoryBtnClickSignal : Signal<TallenorDressupCategoryButton>
	{
	}
}
