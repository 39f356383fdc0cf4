using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent by every normal button when it is clicked.
	/// </summary>
	public class TallenorUIButtonClickSignal : Signal<TallenorUINormalButton>
	{
	}
}
