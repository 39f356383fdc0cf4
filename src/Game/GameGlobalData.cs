using System;
using System.Collections.Generic;
using TabTale;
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

		[Inject]
		public IBillingService billingService { get; set; }

		public bool IsPurchased(TallenorStoreID storeID)
		{
			return billingService.IsPurchased(storeID.ToString());
		}

		/// <summary>
		/// The cover shoot is locked for a while after each shoot.
		/// </summary>
		public bool IsSceneLock(TallenorSceneID sceneID)
		{
			return sceneID == TallenorSceneID.CoverShoot && !CovershootRecordData.Instance.CoverShootAvailable;
		}

		// Fashion score of a show: the points of each matching slot and salon. The tree gives no
		// values; they are 0 until the contest's scoring sets them.
		public const float BaseShowFansGain = 0;
		public const int DressMatch = 0;
		public const int TopMatch = 0;
		public const int TopNotMatch = 0;
		public const int ButtonMatch = 0;
		public const int ButtonNotMatch = 0;
		public const int ShoesMatch = 0;
		public const int ShoesNotMatch = 0;
		public const int SocksMatch = 0;
		public const int SocksNotMatch = 0;
		public const int AccessoriesMatch = 0;
		public const int AccessoriesNotMatch = 0;
		public const int SPAIAPScore = 0;
		public const int SPARVScore = 0;
		public const int SPAFreeScore = 0;
		public const int NailSalonRVScore = 0;
		public const int NailSalonFreeScore = 0;
		public const int HairSalonIAPScore = 0;
		public const int HairSalonRVScore = 0;
		public const int HairSalonFreeScore = 0;
		public const int MakeupIAPScore = 0;
		public const int MakeupRVScore = 0;
		public const int MakeupFreeScore = 0;
		public const int DUShopsIAPScore = 0;
		public const int DUShopsRVScore = 0;
		public const int DUShopsFreeScore = 0;

		// The salons entered, and those unlocked by a reward video, in this play.
		private readonly List<SceneStatusType> m_EnterScenes = new List<SceneStatusType>();
		private readonly List<SceneStatusType> m_RVScenes = new List<SceneStatusType>();

		public bool IsNotEnterAnyScene()
		{
			return m_EnterScenes.Count == 0;
		}

		public bool GetEnterScene(SceneStatusType type)
		{
			return m_EnterScenes.Contains(type);
		}

		public bool GetRVScene(SceneStatusType type)
		{
			return m_RVScenes.Contains(type);
		}

		public TallenorSceneID GetSceneIDWithSceneName(string sceneName)
		{
			foreach (TallenorSceneID id in Enum.GetValues(typeof(TallenorSceneID)))
			{
				if (id.ToString() == sceneName)
				{
					return id;
				}
			}
			return TallenorSceneID.None;
		}
	}
}
