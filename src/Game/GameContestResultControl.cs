/*
 * Plays the end-of-contest sequence as one coroutine and decides the contest's outcome. Show
 * raises the player's roles, reveals each scene status row, waits for a tap or five seconds, then
 * lowers the roles and runs a three-step countdown. It then calls ProcessScore, which draws the
 * player's rank from a win chance built on GetFashionScore and stores ranks and scores for the
 * player and the left and right sides in the injected GameContestData. The rest of Show reads
 * those ranks to pick animations, the flower effect and the coin amount, dispatches star signals,
 * and finally opens a popup. GetFashionScore adds outfit points per category through
 * IsContansItem, plus scene points from purchase, GetRVScene and GetEnterScene checks.
 */
namespace Game
{
	using System.Collections;
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.UI;

	using TabTale;
	using ZenmeNia;

	/// <summary>
	/// Game contest result control.
	/// 比赛排名控件
	/// </summary>
	public class GameContestResultControl : GameView
	{
		/// <summary>
		/// Counter image: hidden at the start of Show, shown for the countdown, where PlayNum swaps
		/// its sprite.
		/// </summary>
		[SerializeField]
		private Image m_ImageNum;

		[SerializeField]
		private GameVoteTalk m_Talk;

		[SerializeField]
		private GameVoteTalk m_ResultTalk;

		/// <summary>
		/// Countdown sprites; ShowCountDown reads indexes 0, 1 and 2 in that order, so the list
		/// needs at least three entries.
		/// </summary>
		[SerializeField]
		private List<Sprite> m_Sprites;

		[SerializeField]
		private GameObject m_SceneMake;

		[SerializeField]
		private GameContestRankView m_RankView;

		[SerializeField]
		private GameObject m_FlowerPlant;

		/// <summary>
		/// Filled by Show; the same array is used to reveal the rows and later to hide them again.
		/// </summary>
		private GameContestResultSceneStatus[] m_ScenesStatus;

		/// <summary>
		/// Set by OnTapGesture while Show is listening; Show clears it before subscribing, so a tap
		/// from earlier cannot end the wait.
		/// </summary>
		private bool m_IsTap;

		[SerializeField]
		private GameCameraAniControl m_ResultCamera;

		[SerializeField]
		private GameObject m_ResultFlowerEffect;

		[Inject]
		public GenerateStarSingal m_GenerateStarSingal{ get; set;}

        [Inject]
        public GameGlobalData GlobalData { get; set; }

        [Inject]
        public DestoryStarSingal mDestoryStarSingal { get; set; }

        [Inject]
        public TapGestureSignal tapGesture { get; set; }

        /// <summary>
        /// Subscribed only during the status-row wait in Show; it just raises the flag that the
        /// wait loop polls each frame.
        /// </summary>
        private void OnTapGesture(TapGesture tapGesture)
        {
            m_IsTap = true;
        }

        [Inject]
        public TallenorGlobalRecordModel GlobalRecordModel{ get; set;}
		
		/// <summary>
		/// Show the specified roles.
		/// </summary>
		/// <param name="roles">Roles.</param>
		public IEnumerator Show(TallenorRoleEntity[] roles,TallenorRoleEntity[] leftRoles,TallenorRoleEntity[] rightRoles)
		{
			// Kept hidden until the countdown, which turns it back on.
			m_ImageNum.gameObject.SetActive(false);

			// Collected from children each time Show runs, hidden ones too, so any status rows under
			// this object join the review in hierarchy order.
			m_ScenesStatus = GetComponentsInChildren<GameContestResultSceneStatus>(true);
			// Every row starts hidden so the reveal loop further down can show them one at a time.
			for(var i=0; i<m_ScenesStatus.Length; i++)
			{
				m_ScenesStatus[i].gameObject.SetActive(false);
			}

			m_Talk.InitSize();
			yield return new WaitForSeconds(3f);

			for(var i=0; i<roles.Length; i++)
			{				
				// Roles sit on the "Background" layer while raised and go back to "Default" after
				// the review; the rise here and the drop later use opposite offsets, so each role
				// ends where it started if nothing else moves it in between.
				roles[i].transform.SetSelfAndChildLayer(LayerMask.NameToLayer("Background"));
				LeanTween.moveLocal(roles[i].gameObject,roles[i].transform.localPosition+new Vector3(0,0.48f,1.24f),0.3f).setEase(LeanTweenType.easeOutQuad);

			}
			// Matches the 0.3 s tween, so the scene panel appears once the roles have settled.
			yield return new WaitForSeconds(0.3f);

			m_SceneMake.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			for(var i=0; i<m_ScenesStatus.Length; i++)
			{
				m_ScenesStatus[i].gameObject.SetActive(true);
				// Each row animates in its own coroutine while this loop waits only 0.4 s before
				// the next; a row's own steps take 0.4 s, or 0.5 s with the complete mark, so the
				// end of one row can overlap the start of the next.
				StartCoroutine( m_ScenesStatus[i].ShowSceneStatus());
				yield return new WaitForSeconds(0.4f);
			}

            m_IsTap = false;
            tapGesture.AddListener(OnTapGesture);
            float time = Time.time;
            // Ends on a tap or five seconds after subscribing, checked once per frame; for example
            // a tap at 2 s ends the wait on the next frame, and no tap ends it at the 5 s mark.
            while (m_IsTap == false && Time.time < time + 5f)
            {
                yield return new WaitForEndOfFrame();
            }
            // Unsubscribed right away so later taps no longer touch m_IsTap.
            tapGesture.RemoveListener(OnTapGesture);

			for(var i=0; i<m_ScenesStatus.Length; i++)
			{
				m_ScenesStatus[i].gameObject.SetActive(false);
			}
			m_SceneMake.SetActive(false);

			for(var i=0; i<roles.Length; i++)
			{				
				roles[i].transform.SetSelfAndChildLayer(LayerMask.NameToLayer("Default"));
				LeanTween.moveLocal(roles[i].gameObject,roles[i].transform.localPosition+new Vector3(0,-0.48f,-1.24f),0.3f).setEase(LeanTweenType.easeOutQuad);			
			}
			yield return new WaitForSeconds(0.3f);

			m_ResultTalk.InitSize();
			
			m_ImageNum.gameObject.SetActive(true);
			// The countdown takes about 3.5 s: 0.5 s hidden, then three digits of 1 s each.
			yield return ShowCountDown();
			yield return new WaitForSeconds(0.5f);
			
			m_ImageNum.gameObject.SetActive(false);
			m_RankView.gameObject.SetActive(true);

            // Must run before everything below that reads ContestData ranks: the losing sound, the
            // three animation branches, the flower placement and the coin choice all depend on the
            // values it stores.
            ProcessScore(roles);
			
			yield return StartCoroutine(m_RankView.ShowScore());


            if (ContestData.CharacterResultRank != 1)
            {
                TallenorAudio.PlaySound(TallenorAudioID.Contest_Not_Winning);
            }

            // Fixed count used while GlobalRecordModel.FirstTimeFlowOver is false; otherwise the
            // gain scales with the fashion score share. Example: a BaseShowFansGain of 500 and a
            // score of 30 out of a MaxFashionScore of 100 give 500 * 0.3 = 150, and the cast drops
            // any fraction. GetFashionScore runs here a second time, repeating its checks and its
            // log line after the call made through ProcessScore.
            int fansCount = 337;
            if (GlobalRecordModel.FirstTimeFlowOver)
            {
                fansCount = (int)(GameGlobalData.BaseShowFansGain * ((float)GetFashionScore(roles) / (float)GameGlobalData.MaxFashionScore));
            }
            // Ten entries, the first five negative and the last five positive, paired with the
            // count of 10 passed in the dispatch below.
            Vector2[] tFansPosX = new Vector2[] { new Vector2(-340f, -300f), new Vector2(-180f, -140f), new Vector2(-100f, -60f), new Vector2(-260f, -220f), new Vector2(-20f, 20f),
                new Vector2(380f, 340f), new Vector2(220f, 180f), new Vector2(140f, 100f), new Vector2(300f, 260f), new Vector2(60f, 20f)};
            m_GenerateStarSingal.Dispatch(tFansPosX, 10, fansCount,true);

            StartCoroutine(m_ResultCamera.Play(""));
			// ProcessScore gives rank 1 to exactly one of the player, the left side and the right
			// side, so only one of the three blocks below places and enables m_ResultFlowerEffect.
			// Rank 1 roles play crown and glad twice; all other roles play the Crown2 clip four
			// times.
			if(ContestData.LeftCharacterResultRank ==1)
			{

				for(var i=0; i<leftRoles.Length; i++)
				{
					leftRoles[i].Animation.PlayList( new List<CCAnimationData>()
					                             {
					  ContestData.CA_Contest_Crown,
					  ContestData.CA_Contest_Glad,
					  ContestData.CA_Contest_Crown,
					  ContestData.CA_Contest_Glad,
					});
				}
				// Reads leftRoles[0], so a left-side win needs at least one left role.
				m_ResultFlowerEffect.transform.position = leftRoles[0].transform.position;
				m_ResultFlowerEffect.SetActive(true);
			}else{
				for(var i=0; i<leftRoles.Length; i++)
				{
					leftRoles[i].Animation.PlayList( new List<CCAnimationData>()
					                                {
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
					});
				}

			}
			if(ContestData.RightCharacterResultRank ==1)
			{
				for(var i=0; i<rightRoles.Length; i++)
				{
					rightRoles[i].Animation.PlayList( new List<CCAnimationData>()
					                                {
						ContestData.CA_Contest_Crown,
						ContestData.CA_Contest_Glad,
						ContestData.CA_Contest_Crown,
						ContestData.CA_Contest_Glad,
					});
				}
				// Reads rightRoles[0], so a right-side win needs at least one right role.
				m_ResultFlowerEffect.transform.position = rightRoles[0].transform.position;
				m_ResultFlowerEffect.SetActive(true);
			}else{
				for(var i=0; i<rightRoles.Length; i++)
				{
					rightRoles[i].Animation.PlayList(new List<CCAnimationData>()
					                                 {
					  ContestData.CA_Contest_Crown2,
					  ContestData.CA_Contest_Crown2,
					  ContestData.CA_Contest_Crown2,
					  ContestData.CA_Contest_Crown2,
					});
				}
			}
			if(ContestData.CharacterResultRank == 1)
			{
				for(var i=0; i<roles.Length; i++)
				{
					roles[i].Animation.PlayList(new List<CCAnimationData>()
					                            {
						ContestData.CA_Contest_Crown,
						ContestData.CA_Contest_Glad,
						ContestData.CA_Contest_Crown,
						ContestData.CA_Contest_Glad,
					});
				}
				// Placed on the player's second role, so a player win needs at least two entries
				// in roles.
				m_ResultFlowerEffect.transform.position = roles[1].transform.position;
				m_ResultFlowerEffect.SetActive(true);

				// Waits one clip length of the first role, not the whole four-clip list, before
				// the coin reward starts.
				yield return new WaitForSeconds(roles[0].Animation.GetAnimatinClipLength(ContestData.CA_Contest_Crown));
			}else{
				for(var i=0; i<roles.Length; i++)
				{
					roles[i].Animation.PlayList(new List<CCAnimationData>()
					                            {
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
						ContestData.CA_Contest_Crown2,
					});
				}
			
                // Same wait as the win branch, using the Crown2 clip length.
                yield return new WaitForSeconds(roles[0].Animation.GetAnimatinClipLength(ContestData.CA_Contest_Crown2));
            }

            // Overwritten in every branch of the switches below; a win also records itself through
            // AddFashionDivasTimes. Event types not listed fall back to the free-style amount, for
            // a win or a loss alike.
            int coins = GameGlobalData.ContestWinFreeStyleCoins;
            if (ContestData.CharacterResultRank == 1)
            {
                GameCenterData.Instance.AddFashionDivasTimes();
                switch (GlobalData.SelectCurEventStatusType)
                {
                    case EventStatusType.Free:
                        coins = GameGlobalData.ContestWinFreeStyleCoins;
                        break;
                    case EventStatusType.RVLock:
                        coins = GameGlobalData.ContestWinRVEventCoins;
                        break;
                    case EventStatusType.TimeLock:
                        coins = GameGlobalData.ContestWinDailyEventCoins;
                        break;
                    default:
                        coins = GameGlobalData.ContestWinFreeStyleCoins;
                        break;
                }
            }
            else
            {
                switch (GlobalData.SelectCurEventStatusType)
                {
                    case EventStatusType.Free:
                        coins = GameGlobalData.ContestLoseFreeStyleCoins;
                        break;
                    case EventStatusType.RVLock:
                        coins = GameGlobalData.ContestLoseRVEventCoins;
                        break;
                    case EventStatusType.TimeLock:
                        coins = GameGlobalData.ContestLoseDailyEventCoins;
                        break;
                    default:
                        coins = GameGlobalData.ContestLoseFreeStyleCoins;
                        break;
                }
            }
            // Second set of ten entries for the coin dispatch, again five negative then five
            // positive.
            Vector2[] tPosX = new Vector2[] { new Vector2(-360f, -320f), new Vector2(-200f, -160f), new Vector2(-120f, -80f), new Vector2(-280f, -240f), new Vector2(-40f, 0f),
                new Vector2(360f, 320f), new Vector2(200f, 160f), new Vector2(120f, 80f), new Vector2(280f, 240f), new Vector2(40f, 0f)};
            m_GenerateStarSingal.Dispatch(tPosX, 10, coins, false);

            // The destroy signal fires 2 s after the coins are dispatched, then 4 s more pass
            // before the result popup opens.
            yield return new WaitForSeconds(2f);
            mDestoryStarSingal.Dispatch();
            yield return new WaitForSeconds(4f);

            // Last step of Show; nothing in this class runs after the popup is requested.
            TallenorMainController.ShowPopup("Panel_ContestResult", IModalMaskType.Masked);
        }
        
		
		/// <summary>
		/// Each PlayNum call holds for 1 s, so the three digits take 3 s; the final zero scale
		/// leaves the image active but invisible until Show deactivates it 0.5 s later.
		/// </summary>
		private IEnumerator ShowCountDown()
		{
			m_ImageNum.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);

			m_ImageNum.gameObject.SetActive(true);
			yield return PlayNum(m_Sprites[0]);
			yield return PlayNum(m_Sprites[1]);
			yield return PlayNum(m_Sprites[2]);

			m_ImageNum.transform.localScale = Vector3.zero;

		}

		/// <summary>
		/// Starts each digit at three times its native size and shrinks it to normal over 0.3 s,
		/// then holds for the rest of the second. SetNativeSize runs first because the scale
		/// multiplies that size.
		/// </summary>
		private IEnumerator PlayNum(Sprite _sprite)
		{
			m_ImageNum.sprite = _sprite;
			m_ImageNum.SetNativeSize();
			m_ImageNum.transform.localScale = Vector3.one*3;

			CCAction.ScaleTo(m_ImageNum.gameObject,Vector3.one,0.3f,LeanTweenType.easeInSine);

			TallenorAudio.PlaySound(TallenorAudioID.Contest_Counting_Down);
			yield return new WaitForSeconds(1);
		}

		[Inject]
		public GameContestData ContestData{ get; set;}

        /// <summary>
        /// 获取最后的比分.
        /// 分类
        ///     1.玩家赢
        ///     2.NPC赢
        ///     3.玩家输
        /// </summary>
        private void ProcessScore(TallenorRoleEntity[] roles)
        {
            // Example: a base of 0.3, a factor of 0.5 and a score of 60 out of 100 give 0.3 + 0.5
            // * 0.6 = 0.6.
            float tWinProbability = GetWinningProbability(roles);
            Debug.LogError("Win Probability is : " + tWinProbability);
            // While FirstTimeFlowOver is false the player always comes second, whatever the score.
            // Otherwise Random.Range with float bounds can return either end, so a chance of 0 or
            // below never wins and one above 1 always wins.
            if (GlobalRecordModel.FirstTimeFlowOver == false)
            {
                //新手引导
                ContestData.CharacterResultRank = 2;
            }
            else if (UnityEngine.Random.Range(0f, 1f) < tWinProbability)//获胜概率
            {
                //玩家获胜
                ContestData.CharacterResultRank = 1;
            }
            else
            {
                //玩家不获胜
                if (Random.Range(0, 2) == 0)
                {
                    // Random.Range(0, 2) with integer bounds returns 0 or 1, so a lost draw is
                    // split evenly between second and third place.
                    ContestData.CharacterResultRank = 2;
                }
                else
                {
                    ContestData.CharacterResultRank = 3;
                }
            }

            // Each case draws the player's score from the band of its rank, then a coin flip
            // decides which of left and right takes each of the other two bands, with the side
            // ranks set to match. For example, rank 2 with a flip of 0 gives left first place and
            // right third.
            switch (ContestData.CharacterResultRank)
            {
                case 1:
                    ContestData.CharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                    if (Random.Range(0, 2) == 0)
                    {
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.RightCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                        ContestData.LeftCharacterResultRank = 2;
                        ContestData.RightCharacterResultRank = 3;
                    }
                    else
                    {
                        ContestData.RightCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                        ContestData.LeftCharacterResultRank = 3;
                        ContestData.RightCharacterResultRank = 2;
                    }
                    break;
                case 2:
                    ContestData.CharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                    if (Random.Range(0, 2) == 0)
                    {
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                        ContestData.RightCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                        ContestData.LeftCharacterResultRank = 1;
                        ContestData.RightCharacterResultRank = 3;
                    }
                    else
                    {
                        ContestData.RightCharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                        ContestData.LeftCharacterResultRank = 3;
                        ContestData.RightCharacterResultRank = 1;
                    }
                    break;
                case 3:
                    ContestData.CharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                    if (Random.Range(0, 2) == 0)
                    {
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.RightCharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                        ContestData.LeftCharacterResultRank = 2;
                        ContestData.RightCharacterResultRank = 1;
                    }
                    else
                    {
                        ContestData.RightCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                        ContestData.LeftCharacterResultRank = 1;
                        ContestData.RightCharacterResultRank = 2;
                    }
                    break;
                default:
                    ContestData.CharacterScore = Random.Range(GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow);
                    if (Random.Range(0, 2) == 0)
                    {
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.RightCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                    }
                    else
                    {
                        ContestData.RightCharacterScore = Random.Range(GameContestData.SecondScoreHeight, GameContestData.SecondScoreLow);
                        ContestData.LeftCharacterScore = Random.Range(GameContestData.ThirdScoreHeight, GameContestData.ThirdScoreLow);
                    }
                    break;
            }

        }

        /// <summary>
        /// The fashion score becomes a share of MaxFashionScore through float division, so the
        /// share stays fractional instead of truncating to 0.
        /// </summary>
        private float GetWinningProbability(TallenorRoleEntity[] roles)
        {
            return GameGlobalData.BaseWinProbability +
                GameGlobalData.ScoreFactor *
                ((float)GetFashionScore(roles) / (float)GameGlobalData.MaxFashionScore);
        }

        /// <summary>
        /// Returns true at the first role item of the category that sits in a scene holder whose id
        /// the current event contains. An empty roles array, or no such item, returns false.
        /// </summary>
        private bool IsContansItem(TallenorRoleEntity[] roles, string category)
        {
            for (var i = 0; i < roles.Length; i++)
            {
                List<string> tIds = roles[i].Dress.GetDressIdsByCategory(category);
                for (var j = 0; j < tIds.Count; j++)
                {
                    List<TallenorRoleDressSceneHolder> tHolders = roles[i].Dress.DressHolder.GetSceneHoldersContainItem(tIds[j]);
                    for (var m = 0; m < tHolders.Count; m++)
                    {
                        if (GlobalData.IsCurEventContainScene(tHolders[m].id))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 0 at once when no scene was entered; otherwise the score is one outfit term per
        /// category plus at most one bonus per scene.
        /// </summary>
        private int GetFashionScore(TallenorRoleEntity[] roles)
        {
            float tShowFansGain = GameGlobalData.BaseShowFansGain;
            int fashionScore = 0;
            if (GlobalData.IsNotEnterAnyScene())
            {
                Debug.LogError("fashionScore is : " + fashionScore);
                return fashionScore;
            }
            // A matching dress replaces the top and bottom checks, so neither top nor bottom value
            // is added. Without one, top and bottom each add their match or not-match value: for
            // example, a matching top and a non-matching bottom add TopMatch + ButtonNotMatch.
            if (IsContansItem(roles, "dress"))
            {
                fashionScore += GameGlobalData.DressMatch;
            }
            else
            {
                if (IsContansItem(roles, "top"))
                {
                    fashionScore += GameGlobalData.TopMatch;
                }
                else
                {
                    fashionScore += GameGlobalData.TopNotMatch;
                }
                if (IsContansItem(roles, "bottom"))
                {
                    fashionScore += GameGlobalData.ButtonMatch;
                }
                else
                {
                    fashionScore += GameGlobalData.ButtonNotMatch;
                }
            }
            // Shoes, stockings and accessories always add exactly one of their two values each.
            if (IsContansItem(roles, "shoes"))
            {
                fashionScore += GameGlobalData.ShoesMatch;
            }
            else
            {
                fashionScore += GameGlobalData.ShoesNotMatch;
            }
            if (IsContansItem(roles, "stockings"))
            {
                fashionScore += GameGlobalData.SocksMatch;
            }
            else
            {
                fashionScore += GameGlobalData.SocksNotMatch;
            }
            if (IsContansItem(roles, "accessories"))
            {
                fashionScore += GameGlobalData.AccessoriesMatch;
            }
            else
            {
                fashionScore += GameGlobalData.AccessoriesNotMatch;
            }
            // spa scene
            if (GlobalData.IsPurchased(TallenorStoreID.Spa))
            {
                // Each scene adds at most one bonus: a purchase outranks GetRVScene, which
                // outranks GetEnterScene, and a scene with none of them adds nothing.
                fashionScore += GameGlobalData.SPAIAPScore;
            }
            else if (GlobalData.GetRVScene(SceneStatusType.SPA))
            {
                fashionScore += GameGlobalData.SPARVScore;
            }
            else if (GlobalData.GetEnterScene(SceneStatusType.SPA))
            {
                fashionScore += GameGlobalData.SPAFreeScore;
            }
            // nail salon
            if (GlobalData.GetRVScene(SceneStatusType.Nail))
            {
                // Nail has no purchase check, so only its RV or entered bonus can apply.
                fashionScore += GameGlobalData.NailSalonRVScore;
            }
            else if (GlobalData.GetEnterScene(SceneStatusType.Nail))
            {
                fashionScore += GameGlobalData.NailSalonFreeScore;
            }
            // hair salon
            if (GlobalData.IsPurchased(TallenorStoreID.HairSalon))
            {
                fashionScore += GameGlobalData.HairSalonIAPScore;
            }
            else if (GlobalData.GetRVScene(SceneStatusType.Hair))
            {
                fashionScore += GameGlobalData.HairSalonRVScore;
            }
            else if (GlobalData.GetEnterScene(SceneStatusType.Hair))
            {
                fashionScore += GameGlobalData.HairSalonFreeScore;
            }
            // makeup
            if (GlobalData.IsPurchased(TallenorStoreID.AllItems))
            {
                // An AllItems purchase counts here and again in the dress-up check below, so one
                // purchase raises both bonuses.
                fashionScore += GameGlobalData.MakeupIAPScore;
            }
            else if (GlobalData.GetRVScene(SceneStatusType.Makeup))
            {
                fashionScore += GameGlobalData.MakeupRVScore;
            }
            else if (GlobalData.GetEnterScene(SceneStatusType.Makeup))
            {
                fashionScore += GameGlobalData.MakeupFreeScore;
            }
            // dress up
            if (GlobalData.IsPurchased(TallenorStoreID.AllItems) || GlobalData.IsPurchased(TallenorStoreID.Eclaire)
                || GlobalData.IsPurchased(TallenorStoreID.RMoney))
            {
                // Any one of the three store purchases gives the dress-up purchase bonus.
                fashionScore += GameGlobalData.DUShopsIAPScore;
            }
            else if (GlobalData.GetRVScene(SceneStatusType.Dressup))
            {
                fashionScore += GameGlobalData.DUShopsRVScore;
            }
            else if (GlobalData.GetEnterScene(SceneStatusType.Dressup))
            {
                fashionScore += GameGlobalData.DUShopsFreeScore;
            }
            // Logged through Debug.LogError, like the win chance and the early-return score.
            Debug.LogError("fashionScore is : " + fashionScore);
            return fashionScore;
        }
    }
}
