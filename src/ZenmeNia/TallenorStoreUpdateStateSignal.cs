using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent when what is bought or locked may have changed.
	/// </summary>
	public class TallenorStoreUpdateStateSignal : Signal
	{
	}
}
