/*
 * Drives the game end to end. Each test starts a run with Runner.Start, acts through state models,
 * buttons or Runner commands, and then asserts on model state, visible child objects, saved JSON
 * files and lines checked by Logged. Item gives every store test its own fresh run and lock
 * button. Tests that check a restart pass the same NewDataDir folder to both Runner.Start calls.
 */
using System;
using System.IO;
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
	public class StoreTests
	{
		/// <summary>
		/// Gold is set before the button is built. storeProductId is always AllItems, which the IAP
		/// test expects to see in the mini store log.
		/// </summary>
		static GameButtonStateControl Item(string id, TallenorLockType lockType, int price, int gold)
		{
			Runner.Start("Test");
			Runner.Execute("wait 3");
			CharacterProfileData.Instance.GoldNum = gold;
			var button = TallenorLoad.Instantiate<GameButtonStateControl>("ItemLock", TallenorMainController.Canvas_UI.transform);
			var data = new TallenorLockableItemData { itemId = id, storeProductId = TallenorStoreID.AllItems, price = price, lockType = lockType };
			button.InitState(data, TallenorRoot.GetInstance<TallenorDressStateModel>());
			return button;
		}

		/// <summary>
		/// Checks the child's own activeSelf flag, not whether it is active in the hierarchy. If
		/// the child is missing, Find returns null and this throws.
		/// </summary>
		static bool Shown(GameButtonStateControl button, string label) { return button.transform.Find(label).gameObject.activeSelf; }

		[Fact]
		public void RecordsSetInOneRunAreReadInTheNextOnTheSameDataFolder()
		{
			string dir = NewDataDir();
			Runner.Start("Test", dir);
			TallenorRoot.GetInstance<GameRecordStateModel>().SetData("key", "value");
			TallenorRoot.GetInstance<NailStateModel>().PurchaseItem("Nail_001");
			// Starting on the same folder reloads both the record and the purchase. The later run,
			// started without that folder, does not see the purchase.
			Runner.Start("Test", dir);
			Assert.Equal("value", TallenorRoot.GetInstance<GameRecordStateModel>().GetString("key"));
			Assert.True(TallenorRoot.GetInstance<NailStateModel>().IsPurchased("Nail_001"));
			Runner.Start("Test");
			Assert.False(TallenorRoot.GetInstance<NailStateModel>().IsPurchased("Nail_001"));
		}

		[Fact]
		public void GoldBuySpendsThePriceSavesTheItemAndPlaysTheReleaseEffect()
		{
			var button = Item("Hair_001", TallenorLockType.Non, 40, 100);
			int released = 0;
			button.OnReleased = () => released++;
			Assert.True(Shown(button, "m_PriceText"));
			Assert.Equal("40", button.transform.Find("m_PriceText").GetComponent<Text>().text);
			button.Work();
			Assert.Equal(60, CharacterProfileData.Instance.GoldNum);
			Assert.True(button.IsPurchased);
			Assert.Equal(0, released);
			// A second Work leaves gold at 60, so the price is charged only once, and the release
			// callback has not fired yet.
			button.Work();
			Assert.Equal(60, CharacterProfileData.Instance.GoldNum);
			// After the delay the counter reaches 1, the price label hides and particle_getfree
			// sits under the button.
			Runner.Execute("wait 0.6");
			Assert.Equal(1, released);
			Assert.False(Shown(button, "m_PriceText"));
			Assert.NotNull(button.transform.Find("particle_getfree"));
			Assert.True(Logged("Audio: play sound_effect/button_click_07"));
			Assert.Contains("Hair_001", File.ReadAllText(Path.Combine(Runner.DataDir, "dressStateData.json")));
			Assert.Contains("Hair_001", File.ReadAllText(Path.Combine(Runner.DataDir, "GameCenterRecord.json")));
		}

		[Fact]
		public void FreeItemsAreUsableAndGoldItemsWithTooLittleGoldOnlyOpenTheGoldPopup()
		{
			var free = Item("Eyebrow_000", TallenorLockType.Non, 0, 10);
			Assert.True(free.IsPurchased);
			Assert.False(free.IsLocked);

			var dear = Item("Hair_002", TallenorLockType.Non, 40, 10);
			// With 10 gold against a price of 40, Work only opens NeedBuyGoldPopup. A second later
			// nothing has been charged or bought.
			dear.Work();
			Assert.NotNull(Runner.Find("NeedBuyGoldPopup"));
			Runner.Execute("wait 1");
			Assert.Equal(10, CharacterProfileData.Instance.GoldNum);
			Assert.False(dear.IsPurchased);
			Runner.Execute("click Close");
			Assert.Null(Runner.Find("NeedBuyGoldPopup"));
		}

		[Fact]
		public void RVItemsAskForAVideoAndUnlockOnlyWhenOneIsWatched()
		{
			var button = Item("Covershoot_Party", TallenorLockType.RV, 0, 0);
			int released = 0;
			button.OnReleased = () => released++;
			Assert.True(button.IsLocked);
			Assert.True(Shown(button, "m_RVLabel"));
			// Ads are not ready yet, so Work only asks for readiness and requests no video.
			button.Work();
			Assert.True(Logged("Ads: ready? False"));
			Assert.False(Logged("Ads: show rewarded video"));
			Assert.True(button.IsLocked);

			// Once ads are ready, one Work shows the video and unlocks the item at once. Unlike
			// the gold path, no wait is needed before released is 1.
			AdsService.Ready = true;
			button.Work();
			Assert.True(Logged("Ads: show rewarded video Covershoot_Party"));
			Assert.False(button.IsLocked);
			Assert.True(button.IsPurchased);
			Assert.Equal(1, released);
			Assert.False(Shown(button, "m_RVLabel"));
		}

		[Fact]
		public void IAPItemsOpenTheMiniStoreAndStayLockedUntilTheProductIsBought()
		{
			var button = Item("Lipstick_002", TallenorLockType.IAP, 40, 1000);
			Assert.True(Shown(button, "m_IAPLabel"));
			button.Work();
			Assert.NotNull(Runner.Find("MiniStorePopup"));
			Assert.True(Logged("MiniStore: AllItems (ItemClickMiniStore)"));
			Assert.True(button.IsLocked);
			Assert.Equal(1000, CharacterProfileData.Instance.GoldNum);

			// The button updates only after the store update signal is dispatched, not when the
			// product is added to the purchased list.
			BillingService.Purchased.Add("AllItems");
			TallenorRoot.GetInstance<TallenorStoreUpdateStateSignal>().Dispatch();
			Assert.True(button.IsPurchased);
			Assert.False(Shown(button, "m_IAPLabel"));
		}

		[Fact]
		public void EachAchievementCounterPassesItsTiersAddsFansAndReportsProgress()
		{
			Runner.Start("Test");
			GameCenterData center = GameCenterData.Instance;
			var counters = new (Action<int> count, int[] tiers, int[] fans, string id)[]
			{
				(i => center.SetNailFreakAchievements("nail" + i), new[] { 5, 10, 20 }, new[] { 20, 50, 100 }, "nail_freak"),
				(i => center.AddHairSalonConmpleteTimes(), new[] { 2, 8, 16 }, new[] { 25, 50, 100 }, "hair_master"),
				(i => center.SetShopaholicAchievements("shop" + i), new[] { 20, 50, 150 }, new[] { 25, 50, 100 }, "shopaholic"),
				(i => center.SetFashionDesignerAchievements("dress" + i), new[] { 10, 50, 150 }, new[] { 25, 50, 100 }, "fashion_designer"),
				(i => center.SetMakeUpAchievements("makeup" + i), new[] { 10, 30, 80 }, new[] { 25, 50, 100 }, "makeover_magician"),
				(i => center.AddFashionDivasTimes(), new[] { 2, 8, 20 }, new[] { 25, 50, 100 }, "fashion_divas"),
			};
			string[] tierNames = { "i", "ii", "iii" };
			foreach (var c in counters)
			{
				// i counts calls from 1, and tier advances when i hits the current threshold. Fans
				// must rise only on that exact call, and the tier's report must stay logged from
				// then on. For nail_freak, calls 5, 10 and 20 give 20, 50 and 100 fans.
				for (int i = 1, tier = 0; tier < 3; i++)
				{
					int fans = CharacterProfileData.Instance.FunsNum;
					c.count(i);
					int gained = CharacterProfileData.Instance.FunsNum - fans;
					string report = "Social: progress achievement_" + c.id + "_" + tierNames[tier] + " 100";
					Assert.Equal(i == c.tiers[tier] ? c.fans[tier] : 0, gained);
					Assert.Equal(i >= c.tiers[tier], Logged(report));
					if (i == c.tiers[tier]) tier++;
				}
			}
			// Nail freak gives 20+50+100 = 170 fans, and each of the other five counters gives
			// 25+50+100 = 175.
			Assert.Equal(170 + 5 * 175, CharacterProfileData.Instance.FunsNum);
			// Counting nail1 again keeps the list at 20 entries, so a repeated name is not stored
			// twice.
			center.SetNailFreakAchievements("nail1");
			Assert.Equal(20, TallenorRoot.GetInstance<GameCenterRecordModel>().NailFreakAchievementsList.Count);
			center.SendLeaderBoard(42);
			Assert.True(Logged("Social: score leaderboard_fame_factor 42"));
		}

		[Fact]
		public void GuideStepPersistsAndPastStepThreeTheFirstTimeFlowIsOver()
		{
			string dir = NewDataDir();
			Runner.Start("Test", dir);
			Assert.Equal(0, GuideData.Instance.CurGuide);
			// Step 3 does not end the guide. Step 4, set before the restart, is read back and ends
			// both the guide and the first-time flow.
			GuideData.Instance.CurGuide = 3;
			Assert.False(GuideData.Instance.GuideOver);
			Assert.False(TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver);
			GuideData.Instance.CurGuide = 4;
			Runner.Start("Test", dir);
			Assert.Equal(4, GuideData.Instance.CurGuide);
			Assert.True(GuideData.Instance.GuideOver);
			Assert.True(TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver);
		}
	}
}
