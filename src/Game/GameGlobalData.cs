using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The game's state across scenes: where the player is, has been and goes back to, and what
	/// is bought or locked.
	/// </summary>
	public class GameGlobalData
	{
	}
}
