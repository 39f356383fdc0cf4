namespace Game
{
	/// <summary>
	/// The counter of the player's coins.
	/// </summary>
	public class GameGlodControl : GameCounterControl
	{
		protected override bool IsFans
		{
			get { return false; }
		}

		public void AddGlod(int count)
		{
			Add(count);
		}
	}
}
