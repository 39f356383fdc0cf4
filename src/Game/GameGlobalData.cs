using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The game's state across scenes: where the player is, has been and goes back to, and what
	/// is bought or locked.
	/// </summary>
	public class GameGlobalData
	{
		private TallenorSceneID m_CurSceneID = TallenorSceneID.None;

		/// <summary>
		/// The three main roles, in line-up order, with the names their objects carry.
		/// </summary>
		public readonly List<Pair<GameRoleID, string>> MainRoleNames = new List<Pair<GameRoleID, string>>
		{
			new Pair<GameRoleID, string>(GameRoleID.Mia, "Mia"),
			new Pair<GameRoleID, string>(GameRoleID.Tallenor, "Tallenor"),
			new Pair<GameRoleID, string>(GameRoleID.Marry, "Marry"),
		};

		/// <summary>
		/// The scene shown now; setting it makes the old one the front scene.
		/// </summary>
		public TallenorSceneID CurSceneID
		{
			get { return m_CurSceneID; }
			set
			{
				FrontSceneID = m_CurSceneID;
				m_CurSceneID = value;
			}
		}

		/// <summary>
		/// The scene shown before this one.
		/// </summary>
		public TallenorSceneID FrontSceneID { get; private set; }

		/// <summary>
		/// The scene to go back to when this one is done; None goes on as usual.
		/// </summary>
		public TallenorSceneID BackToSceneID { get; set; }

		public string GetRoleConfigID(GameRoleID roleID)
		{
			return roleID.ToString();
		}
	}
}
