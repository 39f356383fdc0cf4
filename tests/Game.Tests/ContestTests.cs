/*
 * End-to-end tests of the contest: each test starts the Contest scene through Runner, drives it
 * with text commands (click, tap, wait, popup, back), and then checks scene objects, singletons
 * fetched from TallenorRoot and lines recorded by Logged. The helpers build on each other. Start
 * loads the scene and sets the first-time-flow flag. Runway calls Start and walks through the
 * Party card to the runway. Vote then casts the five votes. Until polls a condition in game time,
 * so tests can wait for slow stages such as the results without fixed delays.
 */
using System;
using System.Linq;
using Game;
using Player;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	public class ContestTests
	{
		static GameGlobalData GlobalData { get { return TallenorRoot.GetInstance<GameGlobalData>(); } }

		static GameContestData ContestData { get { return TallenorRoot.GetInstance<GameContestData>(); } }

		/// <summary>
		/// Re-looked up on every read, so a test sees the three models of the scene that is
		/// currently loaded, always in the order Mia, Tallenor, Marry.
		/// </summary>
		static TallenorRoleEntity[] Models { get { return new[] { "Mia", "Tallenor", "Marry" }.Select(n => Runner.Find(n).GetComponent<TallenorRoleEntity>()).ToArray(); } }

		static string State(TallenorRoleEntity role) { return role.Animation.animator.CurrentState; }

		static string Text(string name) { return Runner.Find(name).GetComponent<Text>().text; }

		// Waits a tenth of a second at a time until done, for at most the given seconds.
		static bool Until(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 0.1f) Runner.Execute("wait 0.1");
			return done();
		}

		// The contest with its cards dealt; after the first-time flow the chosen card opens the "get ready" popup.
		static void Start(bool flowOver)
		{
			Runner.Start("Contest");
			// The flag is set after the scene loads but before the three-second wait, so the dealt
			// cards already see it.
			TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver = flowOver;
			Runner.Execute("wait 3");
		}

		// The show up to the runway, past the how-to-play popup.
		static void Runway(bool flowOver)
		{
			Start(flowOver);
			Runner.Execute("click Party");
			// Ready is clicked only after the first-time flow. This matches Start, where only then
			// does the chosen card open the get-ready popup.
			if (flowOver) Runner.Execute("click Ready");
			Runner.Execute("wait 3");
			Runner.Execute("click Close");
		}

		// Votes for A in each of the five rounds.
		static void Vote()
		{
			for (int round = 0; round < 5; round++)
			{
				// Each round's VoteA button must appear within 40 seconds, otherwise the round
				// fails here.
				Assert.True(Until(() => Runner.Find("VoteA") != null, 40));
				Runner.Execute("click VoteA");
			}
		}

		[Fact]
		public void ALockedCardAsksForTheStoreAndReadyStartsTheShowOnTheChosenStage()
		{
			Start(true);
			// Gala starts locked. Clicking it with no video ready opens the mini store instead of
			// choosing the card.
			Assert.True(Runner.Find("Gala").transform.Find("m_LockIcon").gameObject.activeSelf);
			Runner.Execute("click Gala");
			Assert.NotNull(Runner.Find("MiniStorePopup"));
			Runner.Execute("click Close");
			Runner.Execute("click Sports");
			// Choosing a card records its theme before Ready is clicked.
			Assert.Equal("Sports", CovershootRecordData.Instance.SelectTheme);
			Runner.Execute("click Ready");
			Runner.Execute("wait 1.5");
			Assert.Null(Runner.Find("ChooseEvent"));
			Assert.NotNull(Runner.Find("stage_sports"));
			Assert.All(Models, m => Assert.True(m.gameObject.activeSelf));
		}

		[Fact]
		public void AVideoWatchedUnlocksItsCardForOneShow()
		{
			Start(true);
			// With a video ready, the first click on Gala unlocks it and the second chooses it.
			AdsService.Ready = true;
			Runner.Execute("click Gala");
			Assert.False(Runner.Find("Gala").transform.Find("m_LockIcon").gameObject.activeSelf);
			Runner.Execute("click Gala");
			Runner.Execute("click Ready");
			Runner.Execute("wait 1");
			// Once the show has started the temporary unlock is gone, so the card is unlocked for
			// this one show only.
			Assert.False(TallenorRoot.GetInstance<GameRecordStateModel>().IsTempUnlocked("Gala"));
			Assert.NotNull(Runner.Find("stage_gala"));
		}

		[Fact]
		public void ASalonVisitedFromGetReadyLeadsBackToTheSameCards()
		{
			Start(true);
			Runner.Execute("click Daily");
			Runner.Execute("click DressupPopShop");
			Runner.Execute("wait 4");
			Assert.Equal("DressupPopShop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			// "right" leaves the salon and should return to the contest's card panel, not to the
			// map.
			Runner.Execute("click right");
			Runner.Execute("wait 4");
			Assert.NotNull(Runner.Find("Panel_ContestChooseScene"));
			Assert.True(Logged("Contest_GetReady_Return"));
			// The salon is both entered and completed, so its status survives the trip back.
			Assert.True(GlobalData.GetEnterScene(SceneStatusType.Dressup) && GlobalData.GetCompleteScene(SceneStatusType.Dressup));
			Runner.Execute("click MakeupEyes");
			Runner.Execute("wait 4");
			Runner.Execute("click right");
			Runner.Execute("wait 4");
			// A second salon adds Makeup while Dressup keeps its entered status.
			Assert.True(GlobalData.GetEnterScene(SceneStatusType.Dressup) && GlobalData.GetEnterScene(SceneStatusType.Makeup));
			Runner.Execute("click Ready");
			Runner.Execute("wait 1");
			Assert.NotNull(Runner.Find("stage_daily"));
			// Starting a show uses up the contest event.
			Assert.False(GlobalData.ContestEventAvailable);
		}

		[Fact]
		public void TheHairSalonVisitedFromGetReadyLeadsBackByNextAndByBack()
		{
			Start(true);
			Runner.Execute("click Daily");
			// The same hair-salon round trip is tried twice, once leaving by Next and once by the
			// back key. Each time it must end on the card panel.
			foreach (string leave in new[] { "click Next", "back" })
			{
				Runner.Execute("click Hairsalon");
				Runner.Execute("wait 4");
				Runner.Execute(leave);
				Runner.Execute("wait 4");
				Assert.NotNull(Runner.Find("Panel_ContestChooseScene"));
			}
		}

		[Fact]
		public void TheRunwayScoresTapsByTimingAMissTripsTheModelsAndAPhotoFlashes()
		{
			// Runs in the first-time flow; z holds Models[0]'s starting depth so its later move
			// forward can be checked.
			Runway(false);
			float z = Models[0].transform.position.z;
			Runner.Execute("wait 0.9");
			// A tap 0.9 s into the runway lands in the Perfect window.
			Runner.Execute("click mButtonObj");
			Runner.Execute("wait 0.6");
			Assert.NotNull(Runner.Find("mScorePerfect"));
			// The reward is checked on the sum of gold and fans, so the test holds whichever of
			// the two it goes to.
			Assert.Equal(GameGlobalData.CoinPerPerfect, CharacterProfileData.Instance.GoldNum + CharacterProfileData.Instance.FunsNum);
			// A missed button makes one model play contest_fall01 within 8 s, and exactly two
			// models play contest_fall02.
			Assert.True(Until(() => Models.Any(m => State(m) == "contest_fall01"), 8));
			Assert.Equal(2, Models.Count(m => State(m) == "contest_fall02"));
			Assert.True(Models[0].transform.position.z > z);
			// The photo button comes later in the walk. Tapping it starts the flash particles and
			// the camera sound.
			Assert.True(Until(() => Runner.Find("Catwalk_Button_Photo") != null, 10));
			Runner.Execute("click mButtonObj");
			Assert.True(Runner.Find("m_PhotoEffect").GetComponent<ParticleSystem>().isPlaying);
			Assert.True(Logged("Audio: play sound_effect/contest_picturing"));
		}

		[Fact]
		public void ATapOnADoubleButtonPlaysBothItsSounds()
		{
			Runway(false);
			Runner.Execute("wait 0.5");
			// The full path picks the first sub-button of a double button. A tap there must play
			// both sounds and stop neither.
			Runner.Execute("click GameContestSceneManage/MiniGame/Catwalk_Button_Double/mDanceButton1/mButtonObj");
			Assert.True(Logged("Audio: play sound_effect/contest_plosive") && Logged("Audio: play sound_effect/contest_cheering"));
			Assert.False(Logged("Audio: stop"));
		}

		[Fact]
		public void TheRingsSizeAtTheTapGivesTheGradeAndAnUntappedButtonMisses()
		{
			Start(true);
			Transform parent = Runner.Find("MiniGame").transform;
			// Each tuple holds the wait before the tap, the grade expected and the gold it earns.
			// The grade rises to Perfect at 1 s and falls again after that, for example 0.6 s
			// gives Cool and 20 gold while 1.4 s gives Good and 10. At 2 s no tap is made, which
			// gives Miss and 0 gold.
			var taps = new[] { Tuple.Create(0.1f, "Good", 10), Tuple.Create(0.6f, "Cool", 20), Tuple.Create(1f, "Perfect", 30), Tuple.Create(1.25f, "Cool", 20), Tuple.Create(1.4f, "Good", 10), Tuple.Create(2f, "Miss", 0) };
			foreach (Tuple<float, string, int> tap in taps)
			{
				// Gold is read fresh for every tap, so each tuple checks only its own reward.
				int gold = CharacterProfileData.Instance.GoldNum;
				var button = TallenorLoad.Instantiate<DanceSceneButton>("Catwalk_Button_One", parent);
				// The button is spawned by hand under MiniGame. The later tap at 689,500 is
				// expected to hit this button.
				button.SetButtonPosition(new Vector2(177, 116), parent.position, DanceButtonType.DanceButton_One);
				Runner.Execute("wait " + tap.Item1);
				if (tap.Item2 != "Miss") Runner.Execute("tap 689 500");
				// The message names the failing delay and grade.
				Assert.True(button.transform.Find("mScore" + tap.Item2).gameObject.activeSelf, tap.Item1 + " s: " + tap.Item2);
				Runner.Execute("wait 1");
				Assert.Equal(gold + tap.Item3, CharacterProfileData.Instance.GoldNum);
			}
		}

		[Fact]
		public void FiveVotesLightTheStarsAndBringFansThenTheResultsBegin()
		{
			Runway(false);
			Assert.True(Until(() => Runner.Find("VoteA") != null, 40));
			// The rival models, named "a" and "b", each wear exactly one stockings item.
			foreach (TallenorRoleEntity rival in UnityEngine.Object.FindObjectsOfType<TallenorRoleEntity>().Where(r => r.name == "a" || r.name == "b"))
			{
				Assert.Single(rival.Dress.GetDressIdsByCategory("stockings"));
			}
			int fans = CharacterProfileData.Instance.FunsNum;
			Vote();
			// Five votes add 100 fans and light all five stars and the end star.
			Assert.Equal(fans + 100, CharacterProfileData.Instance.FunsNum);
			Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("m_StarSelectSpr", Runner.Find("Star" + i).GetComponent<Image>().sprite.name));
			Assert.Equal("m_StarEndSelectSpr", Runner.Find("m_StarEnd").GetComponent<Image>().sprite.name);
			Assert.True(Until(() => Runner.Find("Result") != null, 30));
			// Once the results begin, the vote panel is gone.
			Assert.Null(Runner.Find("Vote"));
		}

		[Fact]
		public void ResultsShowTheSalonsRankByFashionAndRewardTheWinner()
		{
			Start(true);
			Runner.Execute("click Party");
			// Visiting DressupPopShop from get-ready makes Dressup the salon that the results list
			// as entered.
			Runner.Execute("click DressupPopShop");
			Runner.Execute("wait 4");
			Runner.Execute("click right");
			Runner.Execute("wait 4");
			Runner.Execute("click Ready");
			Runner.Execute("wait 3");
			Runner.Execute("click Close");
			Vote();
			// Waits up to 60 s for the salon list with the SPA entry's marker shown. The extra 0.5
			// s then lets its sprites settle.
			Assert.True(Until(() => Runner.Find("Dressup") != null && Runner.Find("SPA").transform.Find("m_SceneEnter").gameObject.activeSelf, 60));
			Runner.Execute("wait 0.5");
			Assert.Equal("m_EnterSpr", Runner.Find("Dressup").transform.Find("m_SceneEnter").GetComponent<Image>().sprite.name);
			Assert.True(Runner.Find("Dressup").transform.Find("m_SceneComplete").gameObject.activeSelf);
			Assert.Equal("m_NoEnterSpr", Runner.Find("SPA").transform.Find("m_SceneEnter").GetComponent<Image>().sprite.name);
			Assert.False(Runner.Find("SPA").transform.Find("m_SceneComplete").gameObject.activeSelf);
			int gold = CharacterProfileData.Instance.GoldNum, fans = CharacterProfileData.Instance.FunsNum;
			UnityEngine.Random.InitState(1); // the draw that follows (0.25) falls under the win chance
			Runner.Execute("tap 512 384");
			Assert.True(Until(() => Runner.Find("Panel_ContestResult") != null, 20));
			Runner.Execute("wait 0.1");

			// Dress, shoes and the Dressup salon match the Party event: 60 + 30 + 5 + 10 + 20 of 300, a 0.55 chance.
			Assert.True(Logged("fashionScore is : 125") && Logged("Win Probability is : 0.55"));
			Assert.Equal(1, ContestData.CharacterResultRank);
			// The rivals take ranks 2 and 3 in either order, so the ranks are sorted before
			// comparing.
			Assert.Equal(new[] { 2, 3 }, new[] { ContestData.LeftCharacterResultRank, ContestData.RightCharacterResultRank }.OrderBy(r => r));
			Assert.Equal("1", Text("m_Rank"));
			// InRange is inclusive, so the score must lie from FirstScoreHeight up to
			// FirstScoreLow - 1.
			Assert.InRange(ContestData.CharacterScore, GameContestData.FirstScoreHeight, GameContestData.FirstScoreLow - 1);
			Assert.All(Models, m => Assert.Equal("contest_glad", State(m)));
			Assert.NotNull(Runner.Find("m_ResultFlowerEffect"));
			Assert.Equal(gold + GameGlobalData.ContestWinFreeStyleCoins, CharacterProfileData.Instance.GoldNum);
			// The fan gain scales BaseShowFansGain by 125 of MaxFashionScore, and the int cast
			// truncates any fraction.
			Assert.Equal(fans + (int)(GameGlobalData.BaseShowFansGain * 125 / GameGlobalData.MaxFashionScore), CharacterProfileData.Instance.FunsNum);
			Assert.Equal(1, TallenorRoot.GetInstance<GameCenterRecordModel>().WinTimes);
			Assert.Equal("You win!", Text("m_TitleText"));
		}

		[Fact]
		public void TheFirstShowIsAlwaysSecondWithAFixedFanGain()
		{
			// Runs in the first-time flow, where the outcome is fixed at rank 2 whatever the
			// random draw.
			Runway(false);
			Vote();
			Assert.True(Until(() => Runner.Find("Panel_ContestResult") != null, 60));
			Runner.Execute("wait 0.1");
			Assert.Equal(2, ContestData.CharacterResultRank);
			Assert.Equal("Try again", Text("m_TitleText"));
			Assert.True(Logged("Audio: play sound_effect/contest_not_winning"));
			// The five votes give 100 fans and the first show adds a fixed 337.
			Assert.Equal(100 + 337, CharacterProfileData.Instance.FunsNum);
			// No runway taps are made, so gold holds only the losing reward.
			Assert.Equal(GameGlobalData.ContestLoseFreeStyleCoins, CharacterProfileData.Instance.GoldNum);
		}

		[Fact]
		public void ClosingTheResultsLeadsThroughTheOfferAndRateUsToTheMap()
		{
			Start(false);
			// Opens the results directly in the first-time flow. Closing them completes that flow
			// and moves the guide to step 2.
			Runner.Execute("popup Panel_ContestResult");
			Runner.Execute("click Close");
			Assert.True(Logged("FirstTimeFlow_11_Contest_Completed"));
			Assert.Equal(2, GuideData.Instance.CurGuide);
			Assert.NotNull(Runner.Find("Panel_SpecialOffer"));
			Runner.Execute("click Close");
			Assert.NotNull(Runner.Find("Panel_RateUSPop"));
			Runner.Execute("click Close");
			Runner.Execute("wait 3");
			Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void WithTheFullVersionTheResultsGoStraightToRateUs()
		{
			Start(true);
			// Owning FullVersion skips the special offer, so closing the results goes straight to
			// rate-us.
			BillingService.Purchased.Add("FullVersion");
			Runner.Execute("popup Panel_ContestResult");
			Runner.Execute("click Close");
			Assert.Null(Runner.Find("Panel_SpecialOffer"));
			Assert.NotNull(Runner.Find("Panel_RateUSPop"));
		}
	}
}
