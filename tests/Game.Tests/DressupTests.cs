/*
 * Tests the dress-up scenes: the idle line-up, picking a girl, camera framing, the sliding
 * RightPanel, dressing by category, random suits and the move on to makeup. Pick starts a scene,
 * taps a girl by name and waits out the camera move and panel slide, so later asserts read settled
 * positions. Scene and Role look objects up by name on every call, so after a restart they return
 * the current scene's instances.
 */
using System.Linq;
using Game;
using Player;
using UnityEngine;
using Xunit;
using ZenmeNia;
using static Game.Tests.Kit;

namespace Game.Tests
{
	public class DressupTests
	{
		static GameDressupSceneManage Scene { get { return Runner.Find("GameDressupSceneManage").GetComponent<GameDressupSceneManage>(); } }

		static TallenorRoleEntity Role(string name) { return Runner.Find(name).GetComponent<TallenorRoleEntity>(); }

		// Starts the scene and picks a girl: the camera reaches her and the panel is in.
		static TallenorRoleEntity Pick(string name, string scene = "DressupPopShop")
		{
			Runner.Start(scene);
			Runner.Execute("wait 2.5");
			Runner.Execute("tap " + name);
			Runner.Execute("wait 2");
			return Role(name);
		}

		[Fact]
		public void ThreeGirlsIdleThroughStandbyAndPosesWithAHandHint()
		{
			Runner.Start("DressupPopShop");
			TallenorRoleEntity mia = Role("Mia");
			var states = new System.Collections.Generic.HashSet<string>();
			// Sampling the animator every 0.1 for 120 steps covers about 12 seconds, long enough
			// to see the standby state and one of the two poses.
			for (int i = 0; i < 120; i++)
			{
				Runner.Execute("wait 0.1");
				states.Add(mia.Animation.animator.CurrentState);
			}
			Assert.True(Role("Tallenor").gameObject.activeInHierarchy && Role("Marry").gameObject.activeInHierarchy);
			Assert.Contains("com_standby", states);
			Assert.True(states.Contains("clothes_pose01") || states.Contains("clothes_pose02"));
			Guidemove hint = Scene.m_HandGuide;
			Assert.Equal("Bip001 Spine1", hint.followTrans.name);
		}

		[Fact]
		public void TappingAGirlMovesTheCameraToHerAndSlidesThePanelIn()
		{
			TallenorRoleEntity tallenor = Pick("Tallenor");
			Assert.Same(tallenor, TallenorRoot.GetInstance<TallenorRoleControl>().CurRole);
			// Comparing to two decimals means the camera is centred on her x.
			Assert.Equal(tallenor.transform.position.x, Camera.main.transform.position.x, 2);
			Assert.Equal(0f, Runner.Find("RightPanel").transform.localPosition.x, 1);
			Assert.NotNull(Runner.Find("dress_001"));
			Assert.True(TallenorMainController.Instance.TouchEnable);
		}

		[Fact]
		public void DragTurnsHerAndPinchZoomsBetweenTheLimits()
		{
			TallenorRoleEntity mia = Pick("Mia");
			float turn = mia.transform.eulerAngles.y;
			Runner.Execute("swipe Mia 700 300");
			Assert.NotEqual(turn, mia.transform.eulerAngles.y, 0);
			// A moderate pinch must keep the camera z within 1.78 to 3.62; a far larger one stops
			// at 1.79, so pinching cannot pass that limit.
			Runner.Execute("pinch 400");
			float near = Camera.main.transform.position.z;
			Assert.InRange(near, 1.78f, 3.62f);
			Runner.Execute("pinch 4000");
			Assert.Equal(1.79f, Camera.main.transform.position.z, 2);
		}

		[Fact]
		public void ASwipeInTheLineUpTurnsNobody()
		{
			Runner.Start("DressupRMoney");
			Runner.Execute("wait 2.5");
			// A swipe over empty screen with nobody picked must log no exception and leave the
			// line-up turned 15, 0 and 340 degrees.
			Runner.Execute("swipe 100 700 500 700");
			Assert.False(Logged("Exception"));
			Assert.Equal(new[] { 15f, 0f, 340f }, Scene.Roles.Select(r => Mathf.Round(r.transform.eulerAngles.y)));
		}

		[Fact]
		public void ThePickedGirlStandsAloneInTheMiddlePlaceFramedLeftOfThePanelAndBackPutsTheLineUpBack()
		{
			TallenorRoleEntity mia = Pick("Mia");
			// Picking puts Mia in the middle place at x -0.41 and hides the other two girls.
			Assert.Equal(-0.41f, mia.transform.localPosition.x, 2);
			Assert.Equal(new[] { mia }, Scene.Roles.Where(r => r.gameObject.activeSelf));
			Runner.Execute("pinch 4000");
			// At the pinch limit her screen x stays within 512 to 724, left of the panel, and
			// stays there after the shoes tab reframes the camera.
			Assert.InRange(Camera.main.WorldToScreenPoint(mia.transform.position).x, 512f, 724f);
			Runner.Execute("click shoes");
			Runner.Execute("wait 1");
			Assert.InRange(Camera.main.WorldToScreenPoint(mia.transform.position).x, 512f, 724f);
			Runner.Execute("click Back");
			Runner.Execute("wait 2");
			// Back shows all three again at -1.29, -0.41 and 0.52, and Mia's turn returns to 15
			// degrees.
			Assert.Equal(new[] { -1.29f, -0.41f, 0.52f }, Scene.Roles.Where(r => r.gameObject.activeSelf).Select(r => r.transform.localPosition.x));
			Assert.Equal(15f, mia.transform.eulerAngles.y, 1);
		}

		[Fact]
		public void ACategoryTabFramesItsPartAndAnItemDressesHerWithItsClip()
		{
			TallenorRoleEntity marry = Pick("Marry", "DressupClubCraze");
			Runner.Execute("click shoes");
			Runner.Execute("wait 1");
			// The shoes tab lifts the camera to y 0.61. The first item becomes her only shoes and
			// plays du_sleeve.
			Assert.Equal(0.61f, Camera.main.transform.position.y, 2);
			string shoes = Runner.Find("Items").transform.GetChild(0).name;
			Runner.Execute("click " + shoes);
			Assert.Equal(new[] { shoes }, marry.Dress.GetDressIdsByCategory("shoes"));
			Assert.Equal("du_sleeve", marry.Animation.animator.CurrentState);
			Runner.Execute("click top");
			// The second item of the top tab leaves her no dress and plays du_jacket.
			Runner.Execute("click " + Runner.Find("Items").transform.GetChild(1).name);
			Assert.Empty(marry.Dress.GetDressIdsByCategory("dress"));
			Assert.Equal("du_jacket", marry.Animation.animator.CurrentState);
		}

		[Fact]
		public void TheRandomButtonDressesAllThreeInSuitsOfTheScene()
		{
			Pick("Mia");
			Runner.Execute("click Random");
			foreach (TallenorRoleEntity role in Scene.DressRoleList)
			{
				string shoes = role.Dress.GetDressIdsByCategory("shoes").Single();
				// Every girl's single shoe id must belong to a holder of the PopShop scene. She
				// must also wear exactly one accessory and either one dress or one top.
				Assert.Contains(role.Dress.DressHolder.GetSceneHoldersContainItem(shoes), s => s.id == "PopShop");
				Assert.Single(role.Dress.GetDressIdsByCategory("accessories"));
				Assert.True(role.Dress.GetDressIdsByCategory("dress").Count == 1 || role.Dress.GetDressIdsByCategory("top").Count == 1);
			}
		}

		[Fact]
		public void BackReturnsToTheLineUpAndRightGoesOnToMakeup()
		{
			Pick("Tallenor");
			// Back must bring the camera within 0.01 of this line-up point and slide the panel out
			// to x 463.
			Vector3 lineUp = new Vector3(-0.421f, 1.6f, 4.03f);
			Runner.Execute("click Back");
			Runner.Execute("wait 2");
			Assert.True(Vector3.Distance(lineUp, Camera.main.transform.position) < 0.01f);
			Assert.Equal(463f, Runner.Find("RightPanel").transform.localPosition.x, 1);
			Runner.Execute("tap Marry");
			Runner.Execute("wait 2");
			Assert.Same(Role("Marry"), TallenorRoot.GetInstance<TallenorRoleControl>().CurRole);

			// With CurGuide at 4, the right button must load MakeupEyes.
			GuideData.Instance.CurGuide = 4;
			Runner.Execute("click right");
			Runner.Execute("wait 3");
			Assert.Equal("MakeupEyes", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
