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

		static void OpenAgeGate()
		{
			Runner.Start("Map");
			Runner.Execute("wait 3");
			TallenorGcGpgsService.Instance.ShowAgeGatePopup();
			Runner.Execute("wait 0.5");
		}

		[Fact]
		public void AgeGateWheelPicksAnAgeThatOkRecordsWithoutSignInForTheYoung()
		{
			OpenAgeGate();
			Assert.True(Logged("Flurry: Age_Gate_Impression"));
			Assert.True(Shown("disableOkButton"));
			Runner.Execute("click AgeGateUp");
			Runner.Execute("click AgeGateUp");
			Runner.Execute("wait 1");
			Assert.False(Shown("disableOkButton"));
			Runner.Execute("drag imageBgUI 512 504");
			Runner.Execute("wait 1");
			Runner.Execute("click AgeGateDown");
			Runner.Execute("wait 1");
			Runner.Execute("click AgeGateOK");
			Assert.Null(Runner.Find("GameAgeGatePopup"));
			Assert.Equal(3, Records.GetInt("GameAgeGateAgeKey"));
			Assert.True(Logged("PSDK: birth year " + (DateTime.Now.Year - 3)));
			Assert.True(Logged("Flurry: Age_less_than_or_equal_13"));
			Assert.False(Logged("Social: init"));
			Assert.False(Logged("Exception"));

			TallenorGcGpgsService.Instance.ShowAgeGatePopup();
			Runner.Execute("wait 0.5");
			Assert.Null(Runner.Find("GameAgeGatePopup"));
		}

		[Fact]
		public void AnAgeOverTwelveTriesSignInAlsoWhenTheBackKeyClosesTheGate()
		{
			OpenAgeGate();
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
			GuideManager guide = Runner.Find("Guide").GetComponent<GuideManager>();
			Transform target = Runner.Find("CrossPromo").transform, canvas = target.parent;
			guide.SetGuideEnable(true);
			guide.ShowGuide(target.gameObject);
			Runner.Execute("wait 0.5");
			Assert.Equal("guidePanel", target.parent.name);
			Assert.Equal(0.5f, Runner.Find("mMask").GetComponent<Image>().color.a, 2);
			Assert.Equal(target.position, Runner.Find("UI_Guide").transform.position);
			guide.HideGuide();
			Assert.Same(canvas, target.parent);
			Assert.Equal(0f, Runner.Find("mMask").GetComponent<Image>().color.a);
			Assert.Null(Runner.Find("UI_Guide"));
		}

		[Fact]
		public void TenTapsSkipTheGuide()
		{
			Runner.Start("Map");
			Runner.Find("Guide").GetComponent<GuideManager>().SetGuideEnable(true);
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
			Assert.Contains("body_" + head.Substring(5), worn);
			Assert.Contains(worn, id => id.StartsWith("shoes_"));
			Assert.Equal(new Vector3(-14, 0, 0), role.Shadow.ShadowAngles);
			Transform npc = role.transform.parent;
			Runner.Execute("wait 1.2");
			float stop = npc.localPosition.x;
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
