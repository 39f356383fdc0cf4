namespace Game
{
	/// <summary>
	/// The three girls of the game.
	/// </summary>
	public enum GameRoleID
	{
		Mia,
		Tallenor,
		Marry,
	}
}
