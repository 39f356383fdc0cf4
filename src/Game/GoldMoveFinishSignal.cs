using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Sent when flying coins (or fans, when true) reach their counter, with their amount.
	/// </summary>
	public class GoldMoveFinishSignal : Signal<int, bool>
	{
	}
}
