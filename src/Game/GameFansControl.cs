namespace Game
{
	/// <summary>
	/// The counter of the player's fans.
	/// </summary>
	public class GameFansControl : GameCounterControl
	{
		protected override bool IsFans
		{
			get { return true; }
		}

		public void AddFans(int count)
		{
			Add(count);
		}
	}
}
