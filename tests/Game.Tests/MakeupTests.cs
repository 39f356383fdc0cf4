/*
 * Tests the makeup scenes. In MakeupEyes a girl is picked by her name button; in Makeup she is
 * painted by dragging item buttons onto eye targets. Role fetches a main role with
 * GetOrCreateMainRole, passing the name as both arguments, so it finds her whichever scene placed
 * her. RedSwatch turns an item's icon red before painting, so the paint shows up as Color.red and
 * in Painted's count. Tests also cover arriving from the dress-up and hair salon scenes, buying
 * with gold and moving on to MakeupFace or back to dress-up.
 */
using System.Linq;
using Game;
using Player;
using UnityEngine;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
	public class MakeupTests
	{
		static TallenorRoleEntity Role(string name) { return TallenorRoot.GetInstance<TallenorRoleControl>().GetOrCreateMainRole(name, name); }

		static Texture2D Texture(TallenorRoleEntity role, TallenorRoleRendererID part, string prop = "_MainTex") { return (Texture2D)role.Body.GetRenderer(part).material.GetTexture(prop); }

		/// <summary>
		/// White counts as unpainted, so 0 means a clean layer and clearing shows up as a lower
		/// count.
		/// </summary>
		static int Painted(Texture2D t) { return t.GetPixels().Count(p => p != Color.white); }

		// The swatch art of an item: a red icon.
		static void RedSwatch(string icon) { Resources.Load<Sprite>(icon).texture.SetPixels(Enumerable.Repeat(Color.red, 16).ToArray()); }

		// MakeupEyes with a girl picked by her name button and the tab's items listed.
		static TallenorRoleEntity Pick(string name, string tab = null, string scene = "MakeupEyes")
		{
			Runner.Start(scene);
			Runner.Execute("wait 3");
			Runner.Execute("click Canvas/Names/" + name);
			Runner.Execute("wait 3");
			// With a tab name that category is opened before returning; with null the first tab's
			// items stay listed.
			if (tab != null)
			{
				Runner.Execute("click " + tab);
				Runner.Execute("wait 1");
			}
			return Role(name);
		}

		[Fact]
		public void ANameButtonBringsHerToTheMiddleAndFillsTheTabsWithTheFirstTabsItems()
		{
			Runner.Start("MakeupEyes");
			Runner.Execute("wait 3");
			// Before a pick the side girls stand at x -0.5 and 0.5. Picking Marry brings her to 0
			// and moves Mia out to -2.
			Assert.Equal(-0.5f, Role("Mia").transform.position.x, 2);
			Assert.Equal(0.5f, Role("Marry").transform.position.x, 2);
			Runner.Execute("click Canvas/Names/Marry");
			Runner.Execute("wait 3");
			Assert.Equal(0f, Role("Marry").transform.position.x, 2);
			Assert.Equal(-2f, Role("Mia").transform.position.x, 2);
			Assert.Same(Role("Marry"), TallenorRoot.GetInstance<TallenorRoleControl>().CurRole);
			string[] tabs = Runner.Find("Categories").transform.Find("m_GridGroup").Cast<Transform>().Select(t => t.name).ToArray();
			Assert.Equal(new[] { "Cheek", "Eyebrow", "Eyecolor", "Eyelash", "Eyeline", "Eyeshadow", "Lipgloss", "Lipstick", "Painting" }, tabs);
			string[] items = Runner.Find("Items").transform.Find("m_GridGroup").Cast<Transform>().Select(t => t.name).ToArray();
			// The first tab, Cheek, lists its six items followed by makeup_item_clear.
			Assert.Equal(new[] { "makeup_cheek_01", "makeup_cheek_02", "makeup_cheek_03", "makeup_cheek_04", "makeup_cheek_05", "makeup_cheek_06", "makeup_item_clear" }, items);
			Assert.Equal(892f, Runner.ScreenPoint(Runner.Find("UIItem")).x, 0);
			Assert.True(TallenorMainController.Instance.TouchEnable);
		}

		[Fact]
		public void FromTheDressupAndTheHairSalonTheGirlsComeToTheirOwnPlacesAndAreStillPickedByName()
		{
			Runner.Start("DressupPopShop");
			Runner.Execute("wait 2.5");
			Runner.Execute("tap Tallenor");
			Runner.Execute("wait 2");
			Runner.Execute("swipe Tallenor 900 400");
			Runner.Execute("scene MakeupEyes");
			Runner.Execute("wait 3");
			// Although she was turned by a swipe in the dress-up, Tallenor arrives at her local
			// origin with identity rotation.
			Assert.Equal(Vector3.zero, Role("Tallenor").transform.localPosition);
			Assert.Equal(Quaternion.identity, Role("Tallenor").transform.localRotation);

			Runner.Execute("scene Hairsalon");
			Runner.Execute("tap 526 400");
			Runner.Execute("wait 2");
			Runner.Execute("scene MakeupEyes");
			Runner.Execute("wait 3");
			// After the hair salon the three stand at -0.5, 0 and 0.5 with no collider and no
			// particle systems left on Tallenor. A tap on her does not stop Mia's name button from
			// picking Mia.
			Assert.Equal(new[] { -0.5f, 0f, 0.5f }, new[] { "Mia", "Tallenor", "Marry" }.Select(n => Role(n).transform.position.x));
			Assert.Null(Role("Tallenor").GetComponent<Collider>());
			Assert.Empty(Role("Tallenor").GetComponentsInChildren<ParticleSystem>(true));
			Runner.Execute("tap Tallenor");
			Runner.Execute("wait 3");
			Runner.Execute("click Canvas/Names/Mia");
			Runner.Execute("wait 3");
			Assert.Same(Role("Mia"), TallenorRoot.GetInstance<TallenorRoleControl>().CurRole);
			Assert.Equal(0f, Role("Mia").transform.position.x, 2);
		}

		[Fact]
		public void DraggingAnItemOverHerFacePaintsItsLayerPlaysTheFaceAndCountsForTheAchievement()
		{
			TallenorRoleEntity tallenor = Pick("Tallenor", "Eyelash");
			RedSwatch("Sprite/eyelash/makeup_eyelash_01");
			string face = null;
			// The listener records the face state when the item drag starts, and it must be
			// face_stop.
			TallenorRoot.GetInstance<TallenorMakeupItemBtnStartDragSignal>().AddListener(b => face = tallenor.Animation.animator.CurrentState);
			Runner.Execute("drag makeup_eyelash_01 EyeL");
			Assert.Equal("face_stop", face);
			Texture2D lash = Texture(tallenor, TallenorRoleRendererID.Eyelash);
			// The eyelash layer gets between 1000 and 100000 painted pixels, some of them red,
			// while the head layer stays clean. The item is listed for the achievement.
			Assert.InRange(Painted(lash), 1000, 100000);
			Assert.Contains(Color.red, lash.GetPixels());
			Assert.Equal(0, Painted(Texture(tallenor, TallenorRoleRendererID.Head)));
			Assert.Equal(new[] { "makeup_eyelash_01" }, TallenorRoot.GetInstance<GameCenterRecordModel>().MakeUpAchievementsList);

			int before = Painted(lash);
			Runner.Execute("drag makeup_item_clear EyeL");
			// Clear must remove at least 1000 painted pixels but leave at least one.
			Assert.InRange(Painted(lash), 1, before - 1000);
		}

		[Fact]
		public void AnItemNotYetBoughtAsksForGoldAndPaintsNothing()
		{
			Pick("Mia");
			// Dragging the unbought cheek item with no gold opens the gold popup, paints nothing
			// and records no achievement.
			Runner.Execute("drag makeup_cheek_01 EyeL");
			Assert.NotNull(Runner.Find("NeedBuyGoldPopup"));
			Assert.Equal(0, Painted(Texture(Role("Mia"), TallenorRoleRendererID.Head)));
			Assert.Empty(TallenorRoot.GetInstance<GameCenterRecordModel>().MakeUpAchievementsList);
			Runner.Execute("click Close");

			CharacterProfileData.Instance.GoldNum = 120;
			Runner.Execute("drag makeup_cheek_01 EyeL");
			// With 120 gold the purchase takes 50, leaving 70, and marks it purchased. After the
			// wait the next drag paints more than 1000 head pixels.
			Assert.Equal(70, CharacterProfileData.Instance.GoldNum);
			Assert.True(TallenorRoot.GetInstance<TallenorDressStateModel>().IsPurchased("makeup_cheek_01"));
			Runner.Execute("wait 1");
			RedSwatch("Sprite/cheek/makeup_cheek_01");
			Runner.Execute("drag makeup_cheek_01 EyeL");
			Assert.True(Painted(Texture(Role("Mia"), TallenorRoleRendererID.Head)) > 1000);
		}

		[Fact]
		public void DragTurnsHerBackReturnsToTheLineUpAndRightGoesOnToFaceMakeup()
		{
			TallenorRoleEntity mia = Pick("Mia");
			float turn = mia.transform.eulerAngles.y;
			// A 200 pixel swipe turns Mia. Back returns her to -0.5, Tallenor to 0 and the Names
			// bar to its origin.
			Runner.Execute("swipe 400 300 600 300");
			Assert.NotEqual(turn, mia.transform.eulerAngles.y, 0);
			Runner.Execute("click Back");
			Runner.Execute("wait 3");
			Assert.Equal(-0.5f, mia.transform.position.x, 1);
			Assert.Equal(0f, Role("Tallenor").transform.position.x, 1);
			Assert.Equal(Vector3.zero, Runner.Find("Names").transform.localPosition);
			Runner.Execute("click right");
			Runner.Execute("wait 3");
			Assert.Equal(TallenorSceneID.MakeupFace, TallenorRoot.GetInstance<GameGlobalData>().CurSceneID);

			// With BackToSceneID set to DressupPopShop, right from MakeupFace loads the dress-up
			// scene.
			TallenorRoot.GetInstance<GameGlobalData>().BackToSceneID = TallenorSceneID.DressupPopShop;
			Runner.Execute("click right");
			Runner.Execute("wait 2");
			Assert.NotNull(Runner.Find("GameDressupSceneManage"));
		}

		[Fact]
		public void InTheMakeupScenePaintingEyelashesBlinksTheTouchedEyeAndPinchZooms()
		{
			Runner.Start("Makeup");
			Runner.Execute("wait 1");
			Runner.Execute("click Eyelash");
			Runner.Execute("wait 1");
			TallenorRoleEntity mia = Role("Mia");
			Runner.Execute("pinch 3000");
			// A 3000 pinch must put the camera at z 0.51.
			Assert.Equal(0.51f, Camera.main.transform.position.z, 2);
			Vector2 eye = Runner.ScreenPoint(Runner.Find("EyeR"));
			// The drag ends 100 pixels left of EyeR's screen point. She then plays a
			// face_eyeblack_ state and the Eyes object moves off x 0.
			Runner.Execute("drag makeup_eyelash_01 " + (eye.x - 100) + " " + eye.y);
			Assert.StartsWith("face_eyeblack_", mia.Animation.animator.CurrentState);
			Assert.NotEqual(0f, Runner.Find("Eyes").transform.localPosition.x);
		}

		[Fact]
		public void InTheMakeupSceneTheClearToolWipesTheLayer()
		{
			Runner.Start("Makeup");
			Runner.Execute("wait 1");
			Runner.Execute("click Eyelash");
			Runner.Execute("wait 1");
			RedSwatch("Sprite/eyelash/makeup_eyelash_01");
			Runner.Execute("drag makeup_eyelash_01 EyeL");
			Texture2D lash = Texture(Role("Mia"), TallenorRoleRendererID.Eyelash);
			int before = Painted(lash);
			Runner.Execute("drag makeup_item_clear EyeL");
			// Here the lower bound is 0, so a full wipe also passes.
			Assert.InRange(Painted(lash), 0, before - 1000);
		}
	}
}
