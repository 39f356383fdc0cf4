/*
 * Keeps the persisted state for the cover-shoot feature and scores an outfit for it. A lazily
 * built singleton reads and writes a visit counter, a last-shoot timestamp and the last
 * availability flag through the shared record model, caching the first two in fields. The
 * last-shoot timestamp gates availability: the feature locks when RecordTime is called and unlocks
 * after UnlockHour hours. Scoring sums per-category points, which depend on whether the worn
 * items' source scenes are among the scenes mapped to SelectCoverIndex. It then converts that
 * score plus the visit count into a fan gain.
 */
using UnityEngine;
using System;
using ZenmeNia;
using TabTale;
using System.Collections.Generic;
using Game;

	public class CovershootRecordData
	{
		static CovershootRecordData _instance = null;
		private GameRecordStateModel recordStateModel;
		private GameGlobalData globalData;

		/// <summary>
		/// The key strings identify persisted entries; enterTime uses -1 and lastRecordTime uses
		/// empty to mean "not loaded yet".
		/// </summary>
		string EnterSceneNumKey = "coverShootTime_key";
		int enterTime = -1;
		string LastRecordTimekey = "CoverShoot_RecordTime";
		string lastRecordTime = String.Empty;
		int UnlockHour = 6;
		string lastAviableStateKey = "LastCovershootState";
		/// <summary>
		/// These three values feed GainFansNum: up to 3600 fans for a full 300-point score, plus 20
		/// per counted visit.
		/// </summary>
		int BaseCoverShootFansGain = 3600;
		int coverShootFactor = 20;
		int maxFashinScore = 300;

		/// <summary>
		/// 保存各单品对应的场景 若这些单品在场景间有冲突 如裙子有的布料与roll cake有冲突 有的与e-shop 有冲突 
		/// </summary>
		Dictionary<int,List<TallenorSceneID>> matchDictionary;
		/// <summary>
		/// The select cover index.
		/// Dictionary的key
		/// </summary>
		public int SelectCoverIndex = -1;
		public string SelectTheme = string.Empty;

		public bool SelectCoverLockState;
		/// <summary>
		/// Both models must be resolvable here, because InitMatchInfo and every property below
		/// depend on them.
		/// </summary>
		CovershootRecordData()
		{
		    recordStateModel = TallenorRoot.GetInstance<GameRecordStateModel>();
            globalData = TallenorRoot.GetInstance<GameGlobalData>();
			InitMatchInfo();
		}
		/// <summary>
		/// Lazily created on first access, so TallenorRoot must already provide both models before
		/// then.
		/// </summary>
		public static CovershootRecordData Instance
		{
			get {
				if(_instance == null)
				{
					_instance = new CovershootRecordData();
				}
				return _instance; 
			}
		} 



		public int EnterTime {
			get{ 
			// The counter is read from storage once, after seeding the key with 0 if it is
			// missing. Later reads use the cached field.
			if(enterTime < 0 )
            {
				if(!recordStateModel.HasKey(EnterSceneNumKey))
				{
					recordStateModel.SetData(EnterSceneNumKey,0);
				}
				enterTime = recordStateModel.GetInt(EnterSceneNumKey);
			}

				return enterTime;
			}
			 // Writes through to storage so the incremented count survives restarts.
			 private set {
				enterTime = value; 
				recordStateModel.SetData (EnterSceneNumKey, value);
			} 
		}
		public void AddEnterTime()
		{
            EnterTime++;
		}

		public string LastRecordTime
		{
			get { 
				// An empty stored value leaves the cache empty, so each read goes back to storage
				// until a time is recorded.
				if (lastRecordTime.IsNullOrEmpty()) {
					if (!recordStateModel.HasKey (LastRecordTimekey)) {
                        recordStateModel.SetData(LastRecordTimekey, String.Empty);
					}
                    lastRecordTime = recordStateModel.GetString(LastRecordTimekey);
				}
				return lastRecordTime; 
			}
			set {
				lastRecordTime = value; 
				recordStateModel.SetData (LastRecordTimekey,  value);
			}
		}

		public bool CoverShootAvailable
		{
			get {
				bool state = false;
				if(string.IsNullOrEmpty(LastRecordTime)){
					state = true;
				}
				// With no recorded time, StringConverToDateTime yields 1970, so the elapsed hours
				// far exceed UnlockHour and the result is true.
				state = CalculationTimeOverHours(LastRecordTime,UnlockHour);
				// The unlock event is logged only on a false-to-true change of the persisted flag.
				// Because the flag defaults to true, a first check that finds the feature
				// available logs nothing.
				if(LastState != state) //record last state
				{   //if state from lock to unlock
					if(state)
					{
						CCFlurry.LogEvent("Main_Scene_Unlocked");
					}
					LastState = state;
				}
				return state;
			}
		}


		bool LastState {
			get{ 
				if(!recordStateModel.HasKey(lastAviableStateKey))
				{
					recordStateModel.SetData(lastAviableStateKey,true);
				}
				return recordStateModel.GetBool(lastAviableStateKey);
			}
			set
			{
				recordStateModel.SetData(lastAviableStateKey,value);
			}
		}


		public void RecordTime()
		{
			// The stored string must be whole seconds since 1970, because that is the only format
			// StringConverToDateTime can parse.
			LastRecordTime = CCTool.RecordCurTime ();
			CCFlurry.LogEvent("Main_Scene_Lock");
		}

		public DateTime GetUnlockTime()
		{
            DateTime time = StringConverToDateTime(LastRecordTime);
			// For example, a shoot recorded at 09:00 local time unlocks at 15:00.
			time = time.AddHours(UnlockHour);
			return time;
		}
		public bool CalculationTimeOverHours( string unixtime,int overHours)
		{
            DateTime time = StringConverToDateTime(unixtime);
			DateTime curTime = DateTime.Now;
			// A recorded time later than now, such as after the device clock was set back, keeps
			// the feature locked instead of counting negative hours.
			if(DateTime.Compare(time,curTime)>0)//record time is after now
            {
                return false;
            }
			if(curTime.Subtract(time).TotalHours >= overHours)
			{
				return true;
			}
			return false;
		}

		
        public DateTime StringConverToDateTime(string unixTime)
        {
            if (string.IsNullOrEmpty(unixTime))
            {
                return new DateTime(1970, 1, 1);
            }
            // The 1970 epoch is shifted into local time so the result can be compared with
            // DateTime.Now.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, the number of ticks in a
            // second. For example, "3600" becomes 36,000,000,000 ticks, which is one hour past the
            // epoch. Non-numeric text makes long.Parse throw.
            long ticks = long.Parse(unixTime + "0000000");
            TimeSpan toNow = new TimeSpan(ticks);
            return startTime.Add(toNow);
        }

		private int GainFansNum(int fashionScore)
		{
            // The multiplication happens before the integer division to keep precision. For
            // example, a score of 150 with EnterTime 5 gives 3600*150/300 + 20*5 = 1800 + 100 =
            // 1900.
            return BaseCoverShootFansGain * fashionScore/maxFashinScore + coverShootFactor * EnterTime;
		}
		public int GainFansNum(TallenorRoleEntity[] roles)
		{
			int fashinScore = GetFashionScore(roles);
            return GainFansNum(fashinScore);
		}

		void InitMatchInfo()
		{
			// The keys are cover indices 0 to 3, and each list holds the dress-up scenes that
			// count as a match for that cover.
			matchDictionary = new Dictionary<int, List<TallenorSceneID>>();
			matchDictionary.Add(0, new List<TallenorSceneID>(){TallenorSceneID.DressupEclaires,TallenorSceneID.DressupClubCraze});
			matchDictionary.Add(1, new List<TallenorSceneID>(){TallenorSceneID.DressupRMoney,TallenorSceneID.DressupPopShop,TallenorSceneID.DressupClubCraze});
			matchDictionary.Add(2, new List<TallenorSceneID>(){TallenorSceneID.DressupEclaires,TallenorSceneID.DressupPopShop,TallenorSceneID.DressupSunSports});
			matchDictionary.Add(3, new List<TallenorSceneID>(){TallenorSceneID.DressupRMoney,TallenorSceneID.DressupPopShop,TallenorSceneID.DressupSunSports});
		}
		/// <summary>
		/// Gets the event contain scene.
		/// </summary>
		/// <returns>The event contain scene.</returns>
		/// <param name="coverIndex">Cover index.</param>
		public List<TallenorSceneID> GetEventContainScene(int coverIndex)
		{
			if(matchDictionary.ContainsKey(coverIndex))
			{
				return matchDictionary[coverIndex];
			}
			// Returns null for any index outside 0 to 3, including the default SelectCoverIndex of
			// -1.
			return null;
		}
		public bool IsCurEventContainScene(string scenename)
		{
			// The holder's scene id is prefixed with "Dressup" to form the name that globalData
			// resolves to a scene id.
			TallenorSceneID id = globalData.GetSceneIDWithSceneName("Dressup" + scenename);
			if(id == TallenorSceneID.None)
			{
				return false;
			}
			List<TallenorSceneID> containScene = GetEventContainScene(SelectCoverIndex);
			if(containScene == null)
			{
				return false;
			}
			return containScene.Contains(id);
		}
		/// <summary>
		/// The match might be some matching between current scene and item's resource's source scene.
		/// </summary>
		/// <returns><c>true</c> if is contans item the specified roles category; otherwise, <c>false</c>.</returns>
		/// <param name="roles">Roles.</param>
		/// <param name="category">Category.</param>

		private bool IsContansItem(TallenorRoleEntity[] roles,string category)
		{
			// Searches every role, every dress id in the category and every scene holding that
			// item. It returns on the first holder scene that belongs to the selected cover, and
			// returns false for no roles or no items.
			for(int i = 0; i < roles.Length;i ++)
			{
				List<string> ids = roles[i].Dress.GetDressIdsByCategory(category);
				for(int j =0; j < ids.Count; j++)
				{
					List<TallenorRoleDressSceneHolder> scenes = roles[i].Dress.DressHolder.GetSceneHoldersContainItem(ids[j]);
					for(int k = 0; k < scenes.Count; k++)
					{
						if(IsCurEventContainScene(scenes[k].id))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		private int GetFashionScore(TallenorRoleEntity[] roles)
		{
			float score = GameGlobalData.BaseShowFansGain;
			int result = 0;
			// No scene entered at all means no score.
			if(globalData.IsNotEnterAnyScene())
			{
				Debug.LogError("fashionScore is : " + result);
				return result;
			}
			//Dress collocation
			if(IsContansItem(roles,"dress"))
			{
				result += GameGlobalData.DressMatch;
			}
			else
			{
				if(IsContansItem(roles,"top"))
				{
					result += GameGlobalData.TopMatch;
				}
				else
				{
					result += GameGlobalData.TopNotMatch;
				}
				if(IsContansItem(roles,"bottom"))
				{
					result += GameGlobalData.ButtonMatch;
				}
				else
				{
					result += GameGlobalData.ButtonNotMatch;
				}
				
			}
			//shoes
			if(IsContansItem(roles,"shoes"))
			{
				result += GameGlobalData.ShoesMatch;
			}
			else
			{
				result += GameGlobalData.ShoesNotMatch;
			}
			//sock
			if(IsContansItem(roles,"stockings"))
			{
				result += GameGlobalData.SocksMatch;
			}
			else
			{
				result += GameGlobalData.SocksNotMatch;
			}
			//Accessories
			if(IsContansItem(roles,"accessories"))
			{
				result += GameGlobalData.AccessoriesMatch;
			}
			else
			{
				result += GameGlobalData.AccessoriesNotMatch;
			}
			//SPA
			if(globalData.IsPurchased(TallenorStoreID.Spa))
			{
				result += GameGlobalData.SPAIAPScore;
			}
			else if(globalData.GetRVScene(SceneStatusType.SPA))
			{
				result += GameGlobalData.SPARVScore;
			}
			else if(globalData.GetEnterScene(SceneStatusType.SPA))
			{
				result += GameGlobalData.SPAFreeScore;
			}
			//NAIL
			if(globalData.GetRVScene(SceneStatusType.Nail))
			{
				result += GameGlobalData.NailSalonRVScore;
			}else if(globalData.GetEnterScene(SceneStatusType.Nail))
			{
				result += GameGlobalData.NailSalonFreeScore;
			}
			//HAIR
			if(globalData.IsPurchased(TallenorStoreID.HairSalon))
			{	
				result += GameGlobalData.HairSalonIAPScore;
			}
			else if(globalData.GetRVScene(SceneStatusType.Hair))
			{
				result += GameGlobalData.HairSalonRVScore;
			}else if(globalData.GetEnterScene(SceneStatusType.Hair))
			{
				result += GameGlobalData.HairSalonFreeScore;
			}
			//Make up
			if(globalData.IsPurchased(TallenorStoreID.AllItems))
			{	
				result += GameGlobalData.MakeupIAPScore;
			}
			else if(globalData.GetRVScene(SceneStatusType.Makeup))
			{
				result += GameGlobalData.MakeupRVScore;
			}else if(globalData.GetEnterScene(SceneStatusType.Makeup))
			{
				result += GameGlobalData.MakeupFreeScore;
			}
			//Dress up
			if(globalData.IsPurchased(TallenorStoreID.AllItems) || globalData.IsPurchased(TallenorStoreID.Eclaire) || globalData.IsPurchased(TallenorStoreID.RMoney))
			{
				result += GameGlobalData.DUShopsIAPScore;
			}
			else if(globalData.GetRVScene(SceneStatusType.Dressup))
			{
				result += GameGlobalData.DUShopsRVScore;
			}
			else if(globalData.GetEnterScene(SceneStatusType.Dressup))
			{
				result += GameGlobalData.DUShopsFreeScore;
			}
			Debug.LogError("fashionScore is : " + result);
			return result;
		}
	}
