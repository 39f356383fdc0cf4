/*
 * End-to-end tests of the daily bonus popup on the map, plus the map's cover-shoot countdown. Open
 * starts a game, optionally ends the guide, seeds Random so the box rewards repeat, and opens the
 * popup. Reopen restarts on the same data folder with the last pick and leave times rewritten, so
 * a day or two away can be tested without waiting. The saved records Daily_Progress,
 * Last_RecordTime and Last_LevelGame decide which day is active and whether the boxes can be
 * opened. TimeTolerance lets a stamp written by the game match the current time within one second.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Player;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	public class DailyBonusTests
	{
		static GameRecordStateModel Records { get { return TallenorRoot.GetInstance<GameRecordStateModel>(); } }

		static DailyRewardItemView Box(int i) { return Runner.Find("Gift" + i).GetComponent<DailyRewardItemView>(); }

		static string Help() { return Runner.Find("HelpText").GetComponent<Text>().text; }

		/// <summary>
		/// Works in whole seconds in long arithmetic. For example, HoursAgo(25) is now minus 90000.
		/// </summary>
		static string HoursAgo(int hours) { return (long.Parse(CCTool.RecordCurTime()) - hours * 3600L).ToString(); }

		// A game on the map whose first-time flow is over (the guide would go there), with the popup open.
		static void Open(string dir = null, bool guideOver = true, int seed = 1)
		{
			Runner.Start("Map", dir);
			Runner.Execute("wait 3");
			if (guideOver)
			{
				GuideData.Instance.CurGuide = 4;
			}
			// The seed is set just before the popup, so the rewards behind the boxes are the same
			// on every run with that seed.
			UnityEngine.Random.InitState(seed);
			Runner.Execute("popup DailyBounsPopup");
			Runner.Execute("wait 1");
		}

		static void Reopen(string dir, string recordTime, string levelTime)
		{
			Runner.Start("Map", dir);
			// Both times are written after the restart and before the popup opens, so the popup
			// reads them as if the player had been away.
			Records.SetData("Last_RecordTime", recordTime);
			Records.SetData("Last_LevelGame", levelTime);
			Runner.Execute("popup DailyBounsPopup");
			Runner.Execute("wait 1");
		}

		[Fact]
		public void ANewGameOpensOnDayOneWithTheBoxesReady()
		{
			Open(guideOver: false);
			Assert.True(Shown("Day1/ActivePanel"));
			Assert.True(Shown("Day1/todaytips"));
			Assert.True(Shown("Day2/willshowPanel"));
			Assert.Equal("Pick a gift!", Help());
			Assert.True(Enumerable.Range(1, 6).All(i => Box(i).ButtonEnable));
			Assert.False(Shown("HaveDone") || Shown("MoreAward") || Shown("OpenAllItem"));
			// In the first-time flow there is no close button, the gift is 250 gold and the popup closes by itself.
			Assert.False(Shown("BackGround/Close"));
			Runner.Execute("click Gift1");
			Runner.Execute("wait 1");
			// The first-time-flow gift is a fixed 250 gold, and the guide stays at step 4
			// afterwards.
			Assert.Equal(250, CharacterProfileData.Instance.GoldNum);
			Runner.Execute("wait 2.5");
			Assert.False(Shown("DailyBounsPopup"));
			Assert.Equal(4, GuideData.Instance.CurGuide);
		}

		[Theory]
		[InlineData(1, DailyRewardType.Gold)]
		[InlineData(2, DailyRewardType.Dress)]
		public void TappingABoxGrantsItsRewardCollectsTheDayAndOffersHaveDone(int seed, DailyRewardType type)
		{
			// Seed 1 puts gold behind Gift2 and seed 2 puts a dress there.
			Open(seed: seed);
			Runner.Execute("click Gift2");
			Runner.Execute("wait 1.5");
			DailyRewardItemData reward = Box(2).mItemData;
			Assert.Equal(type, reward.type);
			Assert.True(Shown("Gift2/AwardIcon"));
			if (type == DailyRewardType.Gold)
			{
				// A gold reward adds exactly its coin count, because the new game starts with no
				// gold.
				Assert.Equal(reward.CoinNum, CharacterProfileData.Instance.GoldNum);
				Assert.Equal(reward.CoinNum.ToString(), Get("Gift2/AwardIcon/coinNum").GetComponent<Text>().text);
			}
			else
			{
				Assert.True(TallenorRoot.GetInstance<TallenorDressStateModel>().IsPurchased(reward.itemData.id));
				Assert.Equal("dress_icon/" + reward.itemData.id, Get("Gift2/AwardIcon").GetComponent<Image>().sprite.name);
				// A granted dress leaves the pool of dress rewards and adds no gold.
				Assert.DoesNotContain(DailyBounsData.Instance.AllRewardItemDatas_Dress, d => d.itemData.id == reward.itemData.id);
				Assert.Equal(0, CharacterProfileData.Instance.GoldNum);
			}
			// Collecting day 1 moves the progress to 2 and stamps the pick time. The other boxes
			// then close and HaveDone appears.
			Assert.Equal(2, Records.GetInt("Daily_Progress"));
			Assert.NotEqual("", Records.GetString("Last_RecordTime"));
			Assert.True(Shown("Day1/completeSymbol"));
			Assert.True(Shown("HaveDone"));
			Assert.False(Box(3).ButtonEnable);
		}

		[Fact]
		public void HaveDoneShowsTheOtherBoxesWithoutGrantingThemAndCloses()
		{
			Open();
			Runner.Execute("click Gift1");
			Runner.Execute("wait 1.5");
			int gold = CharacterProfileData.Instance.GoldNum;
			Runner.Execute("click HaveDone");
			Runner.Execute("wait 1.2");
			// Range(2, 5) is boxes 2 to 6. They are revealed but not granted, so gold is unchanged
			// and none of their dresses is owned.
			Assert.True(Enumerable.Range(2, 5).All(i => Box(i).AutoOpenOnFinish && Shown("Gift" + i + "/AwardIcon")));
			Assert.Equal(gold, CharacterProfileData.Instance.GoldNum);
			TallenorDressStateModel dresses = TallenorRoot.GetInstance<TallenorDressStateModel>();
			Assert.True(Enumerable.Range(2, 5).All(i => Box(i).mItemData.type == DailyRewardType.Gold || !dresses.IsPurchased(Box(i).mItemData.itemData.id)));
			Runner.Execute("wait 2");
			Assert.False(Shown("DailyBounsPopup"));
			Assert.Equal(gold, CharacterProfileData.Instance.GoldNum);
		}

		[Fact]
		public void WithinADayTheBoxesAreLockedAfterADayTheNextDayOpensAndTwoDaysAwayStartAgain()
		{
			string dir = NewDataDir();
			Open(dir);
			Runner.Execute("click Gift1");
			Runner.Execute("click HaveDone");
			Runner.Execute("wait 3");
			Runner.Execute("popup DailyBounsPopup");
			Runner.Execute("wait 1");
			// Reopening on the same day shows every box disabled and dimmed to red 0.5, and a
			// click opens nothing.
			Assert.Equal("Come back tomorrow for your next gift!", Help());
			Assert.True(Enumerable.Range(1, 6).All(i => !Box(i).ButtonEnable));
			Assert.Equal(0.5f, Runner.Find("Gift1").GetComponent<Image>().color.r, 2);
			Assert.True(Shown("Day1/todaytips") && Shown("Day2/willshowPanel"));
			Runner.Execute("click Gift1");
			Assert.False(Box(1).HaveOpenGift);

			// 25 hours away makes day 2 active and day 1 complete.
			Reopen(dir, HoursAgo(25), HoursAgo(25));
			Assert.True(Shown("Day2/ActivePanel") && Shown("Day2/todaytips") && Shown("Day1/haveCompletePanel"));
			Assert.True(Box(1).ButtonEnable);
			Assert.Equal("Pick a gift!", Help());

			// 49 hours away resets the streak to day 1 and the progress to 1.
			Reopen(dir, HoursAgo(49), HoursAgo(49));
			Assert.True(Shown("Day1/ActivePanel") && Shown("Day2/willshowPanel"));
			Assert.Equal(1, Records.GetInt("Daily_Progress"));
		}

		[Fact]
		public void MoreAwardNeedsAReadyVideoAndDayFiveOpensEveryBoxThenCloses()
		{
			// Without a ready video, a pick offers neither MoreAward nor OpenAllItem. The second
			// Open starts a fresh game with the video ready.
			Open();
			Runner.Execute("click Gift1");
			Runner.Execute("wait 1");
			Assert.False(Shown("MoreAward"));
			Assert.False(Shown("OpenAllItem"));
			Open();
			AdsService.Ready = true;
			Runner.Execute("click Gift1");
			Runner.Execute("wait 1");
			Assert.True(Shown("MoreAward"));
			Assert.Equal("Pick another gift!", Help());
			Runner.Execute("click MoreAward");
			Assert.Equal("Choose another gift!", Help());
			// Once the last closed box is picked, an ad-status refresh offers no more.
			for (int i = 2; i <= 6; i++)
			{
				Runner.Execute("click Gift" + i);
				Runner.Execute("wait 1");
				// MoreAward is clicked after each pick except the last, when no closed box is
				// left.
				if (i < 6) Runner.Execute("click MoreAward");
			}
			TallenorRoot.GetInstance<UpdateRvStatusSignal>().Dispatch();
			Assert.False(Shown("MoreAward"));

			string dir = NewDataDir();
			Runner.Start("Map", dir);
			// The progress is saved to the folder before Open restarts on it, so day 5 is active.
			Records.SetData("Daily_Progress", 5);
			Open(dir);
			Assert.True(Shown("Day5/ActivePanel"));
			Assert.True(Shown("OpenAllItem"));
			Runner.Execute("click OpenAllItem");
			Runner.Execute("wait 2.5");
			// OpenAllItem opens all six boxes and moves the progress to 6.
			Assert.True(Enumerable.Range(1, 6).All(i => Box(i).HaveOpenGift));
			Assert.Equal(6, Records.GetInt("Daily_Progress"));
			Assert.True(CharacterProfileData.Instance.GoldNum > 0);
			Runner.Execute("wait 2");
			Assert.False(Shown("DailyBounsPopup"));

			// The next day after day 5 starts again at day 1.
			Reopen(dir, HoursAgo(25), HoursAgo(25));
			Assert.True(Shown("Day1/ActivePanel"));
		}

		[Fact]
		public void ClosingBeforeAPickKeepsTheGiftAndPauseOrQuitRecordTheLeaveTime()
		{
			Open();
			Runner.Execute("click Close");
			Runner.Execute("wait 1");
			Assert.False(Shown("DailyBounsPopup"));
			// Closing without a pick writes no pick time, so the gift stays available.
			Assert.Equal("", Records.GetString("Last_RecordTime"));
			Runner.Execute("popup DailyBounsPopup");
			Runner.Execute("wait 1");
			Assert.True(Box(1).ButtonEnable && Shown("Day1/ActivePanel"));

			Assert.Equal("", Records.GetString("Last_LevelGame"));
			// Only a pause with true stamps the leave time. Quitting stamps it too.
			EngineLoop.Broadcast("OnApplicationPause", false);
			Assert.Equal("", Records.GetString("Last_LevelGame"));
			EngineLoop.Broadcast("OnApplicationPause", true);
			Assert.Equal(CCTool.RecordCurTime(), Records.GetString("Last_LevelGame"), new TimeTolerance());
			Records.SetData("Last_LevelGame", "");
			Application.Quit();
			Assert.NotEqual("", Records.GetString("Last_LevelGame"));
		}

		[Fact]
		public void TheQuitAtTheEndOfARunStampsTheLeaveTimeAndTwoDaysAwayStartAgainAtDayOne()
		{
			string dir = NewDataDir(), script = Path.GetTempFileName();
			// The script runs a whole game through Program.Main on its own data folder. The quit
			// at the end of the run leaves the stamp checked below.
			File.WriteAllLines(script, new[] { "wait 3", "popup DailyBounsPopup", "wait 1", "click Gift1", "wait 4" });
			Program.Main(new[] { "Map", script, "--data", dir });
			string left = Records.GetString("Last_LevelGame");
			Assert.Equal(CCTool.RecordCurTime(), left, new TimeTolerance());
			// The pick and leave times are both moved 49 hours back, which again resets to day 1.
			Reopen(dir, HoursAgo(49), (long.Parse(left) - 49 * 3600L).ToString());
			Assert.True(Shown("Day1/ActivePanel"));
			Assert.Equal(1, Records.GetInt("Daily_Progress"));
		}

		[Fact]
		public void TheMapCountsDownToTheCoverShootAndTheCountGoesOnceItOpens()
		{
			Runner.Start("Map");
			Assert.False(Shown("CountTime"));
			Assert.False(Shown("CoverShoot/gift_symbol"));

			CovershootRecordData.Instance.RecordTime();
			Runner.Execute("scene Map");
			// A fresh record gives a countdown of 05 or 06 hours.
			Assert.Matches("^0[56]:[0-5][0-9]:[0-5][0-9]$", Get("CountTime/m_CountTimeText").GetComponent<Text>().text);

			// One second short of six hours ago, the countdown shows 00:00:00.
			CovershootRecordData.Instance.LastRecordTime = (long.Parse(HoursAgo(6)) + 1).ToString();
			Runner.Execute("scene Map");
			Assert.Equal("00:00:00", Get("CountTime/m_CountTimeText").GetComponent<Text>().text);
			// The real sleep lets the last second pass, and the game wait then lets the map hide
			// the countdown.
			Thread.Sleep(1100);
			Runner.Execute("wait 1.1");
			Assert.False(Shown("CountTime"));
		}

		// Two record times a second apart are the same moment.
		class TimeTolerance : System.Collections.Generic.IEqualityComparer<string>
		{
			/// <summary>
			/// Both stamps are parsed as whole seconds. For example, "1000" and "1001" are equal
			/// here, while "1000" and "1002" are not.
			/// </summary>
			public bool Equals(string a, string b) { return Math.Abs(long.Parse(a) - long.Parse(b)) <= 1; }
			/// <summary>
			/// Every string hashes to 0, so only Equals decides a match.
			/// </summary>
			public int GetHashCode(string s) { return 0; }
		}
	}
}
