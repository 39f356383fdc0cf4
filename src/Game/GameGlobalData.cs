using System;
using System.Collections.Generic;
using System.Linq;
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

		// Fashion score of a show: the points of each matching slot and salon, out of MaxFashionScore.
		public const float BaseShowFansGain = 1000;
		public const int DressMatch = 60;
		public const int TopMatch = 30;
		public const int TopNotMatch = 10;
		public const int ButtonMatch = 30;
		public const int ButtonNotMatch = 10;
		public const int ShoesMatch = 30;
		public const int ShoesNotMatch = 10;
		public const int SocksMatch = 20;
		public const int SocksNotMatch = 5;
		public const int AccessoriesMatch = 30;
		public const int AccessoriesNotMatch = 10;
		public const int SPAIAPScore = 30;
		public const int SPARVScore = 25;
		public const int SPAFreeScore = 20;
		public const int NailSalonRVScore = 25;
		public const int NailSalonFreeScore = 20;
		public const int HairSalonIAPScore = 30;
		public const int HairSalonRVScore = 25;
		public const int HairSalonFreeScore = 20;
		public const int MakeupIAPScore = 30;
		public const int MakeupRVScore = 25;
		public const int MakeupFreeScore = 20;
		public const int DUShopsIAPScore = 30;
		public const int DUShopsRVScore = 25;
		public const int DUShopsFreeScore = 20;
		public const int MaxFashionScore = 300;

		// The chance to win a show: the base, plus the factor in proportion to the fashion score.
		public const float BaseWinProbability = 0.3f;
		public const float ScoreFactor = 0.6f;

		// Coins of a runway tap by its grade; each grade has its own value.
		public const int CoinPerPerfect = 30;
		public const int CoinPerCool = 20;
		public const int CoinPerGood = 10;
		public const int CoinPerMiss = 0;

		// Coins of a show won or lost, by how its event is unlocked.
		public const int ContestWinFreeStyleCoins = 100;
		public const int ContestWinRVEventCoins = 150;
		public const int ContestWinDailyEventCoins = 200;
		public const int ContestLoseFreeStyleCoins = 30;
		public const int ContestLoseRVEventCoins = 45;
		public const int ContestLoseDailyEventCoins = 60;

		// The contest's events: two free, one a reward video unlocks and the daily one.
		public readonly List<EventItemData> EventItemList = new List<EventItemData>
		{
			new EventItemData("Party", EventStatusType.Free, "contest/stage_party", "PopShop", "ClubCraze"),
			new EventItemData("Sports", EventStatusType.Free, "contest/stage_sports", "SunSports", "PopShop"),
			new EventItemData("Gala", EventStatusType.RVLock, "contest/stage_gala", "Eclaires", "RMoney"),
			new EventItemData("Daily", EventStatusType.TimeLock, "contest/stage_daily", "ClubCraze", "Eclaires"),
		};

		private const string ContestRecordTimeKey = "Contest_RecordTime";
		private const int ContestEventLockHours = 24;
		private List<EventItemData> m_RandomEvents;

		[Inject]
		public GameRecordStateModel recordStateModel { get; set; }

		/// <summary>
		/// The event chosen for the show.
		/// </summary>
		public EventItemData CurEventItemData { get; set; }

		public EventStatusType SelectCurEventStatusType
		{
			get { return CurEventItemData.m_EventStatusType; }
		}

		public string SelectCurScenePath
		{
			get { return CurEventItemData.m_ScenePath; }
		}

		/// <summary>
		/// The event cards to deal: every event, in a random order; back from a salon the same
		/// cards are dealt again.
		/// </summary>
		public List<EventItemData> GetRandomEvents()
		{
			if (m_RandomEvents == null || BackToSceneID != TallenorSceneID.Contest)
			{
				m_RandomEvents = EventItemList.OrderBy(e => UnityEngine.Random.value).ToList();
			}
			return m_RandomEvents;
		}

		/// <summary>
		/// True when the chosen event's clothes come from the dress-up wardrobe of this id.
		/// </summary>
		public bool IsCurEventContainScene(string sceneHolderId)
		{
			return CurEventItemData != null && Array.IndexOf(CurEventItemData.m_Scenes, sceneHolderId) >= 0;
		}

		/// <summary>
		/// The daily event is open again a day after it was last shown.
		/// </summary>
		public bool ContestEventAvailable
		{
			get { return CovershootRecordData.Instance.CalculationTimeOverHours(recordStateModel.GetString(ContestRecordTimeKey), ContestEventLockHours); }
		}

		/// <summary>
		/// Records that the daily event is shown now.
		/// </summary>
		public void RecordTime()
		{
			recordStateModel.SetData(ContestRecordTimeKey, CCTool.RecordCurTime());
		}

		// The salons entered, finished, and unlocked by a reward video, in this play.
		private readonly List<SceneStatusType> m_EnterScenes = new List<SceneStatusType>();
		private readonly List<SceneStatusType> m_CompleteScenes = new List<SceneStatusType>();
		private readonly List<SceneStatusType> m_RVScenes = new List<SceneStatusType>();

		// The salon of a scene, by the start of the scene's name (MakeupEyes and MakeupFace are Makeup).
		private static readonly Dictionary<string, SceneStatusType> s_SalonScenes = new Dictionary<string, SceneStatusType>
		{
			{ "Spa", SceneStatusType.SPA },
			{ "Nail", SceneStatusType.Nail },
			{ "Hairsalon", SceneStatusType.Hair },
			{ "Makeup", SceneStatusType.Makeup },
			{ "Dressup", SceneStatusType.Dressup },
		};

		public void AddEnterScene(string sceneName)
		{
			AddSalon(m_EnterScenes, sceneName);
		}

		public void AddCompleteScene(string sceneName)
		{
			AddSalon(m_CompleteScenes, sceneName);
		}

		private static void AddSalon(List<SceneStatusType> salons, string sceneName)
		{
			foreach (KeyValuePair<string, SceneStatusType> salon in s_SalonScenes)
			{
				if (sceneName.StartsWith(salon.Key) && !salons.Contains(salon.Value))
				{
					salons.Add(salon.Value);
				}
			}
		}

		public bool GetCompleteScene(SceneStatusType type)
		{
			return m_CompleteScenes.Contains(type);
		}

		/// <summary>
		/// Forgets the salons entered and finished, once a show is over.
		/// </summary>
		public void CleanEnterScene()
		{
			m_EnterScenes.Clear();
			m_CompleteScenes.Clear();
		}

		public void CleanRVScene()
		{
			m_RVScenes.Clear();
		}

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
