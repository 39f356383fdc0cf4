/*
 * Tests the Map scene: the age gate, the first-time guide flow into the daily bonus, the locked
 * CoverShoot, skipping the guide by tapping, the walking NPC and the cross-promo button. Checks
 * read log lines through Logged, visibility through Shown, saved values from GameRecordStateModel
 * and GuideData, and the active scene name. Starting Map again on the same data folder keeps what
 * the first start saved, so a test can check a second launch.
 */
using System;
using System.Linq;
using Game;
using Player;
using TabTale.Plugins.PSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	public class MapServicesTests
	{
		static GameRecordStateModel Records { get { return TallenorRoot.GetInstance<GameRecordStateModel>(); } }

		// A new game's map asks for the age first.
		static void OpenAgeGate()
		{
			Runner.Start("Map");
			Runner.Execute("wait 3");
		}

		static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

		[Fact]
		public void AgeGateWheelPicksAnAgeThatOkRecordsWithoutSignInForTheYoung()
		{
			OpenAgeGate();
			Assert.True(Logged("Flurry: Age_Gate_Impression"));
			// OK starts disabled and is enabled once the wheel has moved by two ups.
			Assert.True(Shown("disableOkButton"));
			Runner.Execute("click AgeGateUp");
			Runner.Execute("click AgeGateUp");
			Runner.Execute("wait 1");
			Assert.False(Shown("disableOkButton"));
			Runner.Execute("drag imageBgUI 512 504");
			Runner.Execute("wait 1");
			Runner.Execute("click AgeGateDown");
			Runner.Execute("wait 1");
			// After two ups, a drag on the wheel and one down, OK must store age 3. It logs the
			// current year minus 3 as birth year and the 13-or-under event, and it does not init
			// social sign-in.
			Runner.Execute("click AgeGateOK");
			Assert.Null(Runner.Find("GameAgeGatePopup"));
			Assert.Equal(3, Records.GetInt("GameAgeGateAgeKey"));
			Assert.True(Logged("PSDK: birth year " + (DateTime.Now.Year - 3)));
			Assert.True(Logged("Flurry: Age_less_than_or_equal_13"));
			Assert.False(Logged("Social: init"));
			Assert.False(Logged("Exception"));

			// A second start on the same data folder shows no gate and still no sign-in.
			Runner.Start("Map", Runner.DataDir);
			Runner.Execute("wait 3");
			Assert.Null(Runner.Find("GameAgeGatePopup"));
			Assert.False(Logged("Social: init"));
		}

		[Fact]
		public void AnAgeOverTwelveTriesSignInAlsoWhenTheBackKeyClosesTheGate()
		{
			OpenAgeGate();
			// Picking item 20 and leaving with the back key still stores 20 and tries sign-in,
			// which stays not signed in.
			Runner.Execute("click AgeGateItem_20");
			Runner.Execute("wait 1");
			Runner.Execute("back");
			Assert.Null(Runner.Find("GameAgeGatePopup"));
			Assert.Equal(20, Records.GetInt("GameAgeGateAgeKey"));
			Assert.True(Logged("Flurry: Age_more_than_13"));
			Assert.True(Logged("Social: init, not signed in"));
			Assert.False(TallenorGcGpgsService.Instance.IsGcGpgsReady);
		}

		[Fact]
		public void GuideDimsTheScreenAndPointsAtTheTargetThenPutsItBack()
		{
			Runner.Start("Map");
			// The target's parent is read before the wait, so canvas keeps its home parent. During
			// the guide the target sits under guidePanel, the mask has alpha 0.5 and UI_Guide is
			// placed on it.
			Transform target = Runner.Find("DressupPopShop").transform, canvas = target.parent;
			Runner.Execute("wait 3");
			Assert.Equal("guidePanel", target.parent.name);
			Assert.Equal(0.5f, Runner.Find("mMask").GetComponent<Image>().color.a, 2);
			Assert.Equal(target.position, Runner.Find("UI_Guide").transform.position);
			Runner.Execute("click DressupPopShop");
			// The click must return the target to its home parent, clear the mask and remove
			// UI_Guide.
			Assert.Same(canvas, target.parent);
			Assert.Equal(0f, Runner.Find("mMask").GetComponent<Image>().color.a);
			Assert.Null(Runner.Find("UI_Guide"));
		}

		[Fact]
		public void TheFirstTimeFlowLeadsThroughADressupShopAndTheContestToTheDailyBonus()
		{
			Runner.Start("Map");
			Runner.Execute("wait 3");
			Runner.Execute("click DressupPopShop");
			Runner.Execute("wait 3");
			// The dress-up visit sets CurGuide to 1. After right, Contest is under guidePanel, and
			// after the result popup and three Close clicks the daily bonus opens with its close
			// hidden.
			Assert.Equal(1, GuideData.Instance.CurGuide);
			Runner.Execute("click right");
			Runner.Execute("wait 3");
			Assert.Equal("guidePanel", Runner.Find("Contest").transform.parent.name);
			Runner.Execute("click Contest");
			Runner.Execute("wait 3");
			Runner.Execute("popup Panel_ContestResult");
			foreach (string line in new[] { "click Close", "click Close", "click Close", "wait 3" }) Runner.Execute(line);
			Assert.True(Logged("FirstTimeFlow_14_DailyBonus_PopUp_Open"));
			Assert.False(Shown("BackGround/Close"));
			// Taking Gift1 closes the popup, sets CurGuide to 4 and marks the first-time flow
			// over.
			Runner.Execute("click Gift1");
			Runner.Execute("wait 3.5");
			Assert.False(Shown("DailyBounsPopup"));
			Assert.Equal(4, GuideData.Instance.CurGuide);
			Assert.True(TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver);
		}

		[Fact]
		public void AfterTheFlowTheMapOpensAnAvailableDailyBonusAndTheLockedCoverShootStaysShut()
		{
			string dir = NewDataDir();
			Runner.Start("Map", dir);
			// The first start on a fresh folder only sets CurGuide 4 and records a cover shoot
			// time. The second start then opens the daily bonus, CoverShoot stays on Map and
			// Hairsalon loads.
			GuideData.Instance.CurGuide = 4;
			CovershootRecordData.Instance.RecordTime();
			Runner.Start("Map", dir);
			Runner.Execute("wait 3");
			Assert.True(Shown("DailyBounsPopup"));
			Runner.Execute("click CoverShoot");
			Runner.Execute("wait 3");
			Assert.Equal("Map", Scene);
			Runner.Execute("click Hairsalon");
			Runner.Execute("wait 3");
			Assert.Equal("Hairsalon", Scene);
		}

		[Fact]
		public void TenTapsSkipTheGuide()
		{
			Runner.Start("Map");
			Runner.Execute("wait 3");
			// Nine taps leave the guide running; the tenth sets CurGuide to 100 and hides
			// guidePanel.
			for (int i = 0; i < 9; i++) Runner.Execute("tap 100 100");
			Assert.False(GuideData.Instance.GuideOver);
			Runner.Execute("tap 100 100");
			Assert.Equal(100, GuideData.Instance.CurGuide);
			Assert.False(Shown("guidePanel"));
		}

		[Fact]
		public void MapWalkerWalksADressedRoleAndPausesAtAStopPoint()
		{
			Runner.Start("Map");
			TallenorRoleEntity role = Runner.Find("Canvas/Npc0/Npc0").GetComponent<TallenorRoleEntity>();
			string[] worn = role.Dress.GetAllDressItems().Select(i => i.ItemHolder.id).ToArray();
			string head = worn.First(id => id.StartsWith("head_"));
			// Substring(5) drops "head_", so the worn body must share the head's suffix; shoes
			// must be worn too.
			Assert.Contains("body_" + head.Substring(5), worn);
			Assert.Contains(worn, id => id.StartsWith("shoes_"));
			Assert.Equal(new Vector3(-14, 0, 0), role.Shadow.ShadowAngles);
			Transform npc = role.transform.parent;
			Runner.Execute("wait 1.2");
			float stop = npc.localPosition.x;
			// After 1.2 seconds the walker must stand within 1 of a stop at ±80 or ±160 in
			// com_standby. It is still there 1.5 seconds later and walking again 3 seconds after
			// that.
			Assert.Contains(new[] { -80f, 80f, -160f, 160f }, x => Mathf.Abs(x - stop) < 1f);
			Assert.Equal("com_standby", role.GetComponentInChildren<Animator>().CurrentState);
			Runner.Execute("wait 1.5");
			Assert.Equal(stop, npc.localPosition.x);
			Runner.Execute("wait 3");
			Assert.NotEqual(stop, npc.localPosition.x);
			Assert.Equal("com_walk", role.GetComponentInChildren<Animator>().CurrentState);
		}

		[Fact]
		public void CrossPromoButtonShowsOnlyWhenALocationIsReadyAndTheNetworkIsUp()
		{
			Runner.Start("Map");
			Assert.False(Shown("CrossPromoBtn"));
			// Network alone or a ready BUTTON_PAGEABLE location alone keeps the button hidden.
			// Both together show it, and losing the network hides it again.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Runner.Execute("wait 0.5");
			Assert.False(Shown("CrossPromoBtn"));
			PSDKMgr.ReadyLocations.Add("BUTTON_PAGEABLE");
			Runner.Execute("wait 0.5");
			Assert.True(Shown("CrossPromoBtn"));
			Application.internetReachability = NetworkReachability.NotReachable;
			Runner.Execute("wait 0.5");
			Assert.False(Shown("CrossPromoBtn"));
		}
	}
}
