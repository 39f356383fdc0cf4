using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Sent with the fans a vote of the contest brings.
	/// </summary>
	public class PartyVoteAddSignal : Signal<int>
	{
	}
}
