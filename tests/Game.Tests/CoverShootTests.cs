/*
 * End-to-end tests of the cover shoot: each one loads the CoverShoot scene through Runner, taps
 * themes and editor items, then checks positions, textures, record singletons and logged analytics
 * lines. Picking a theme starts a timed sequence. The stage is dressed, the camera moves in, the
 * model poses, a PNG is saved and the camera eases back. Clicking the result then opens the
 * editor, pays gold and fans, and locks the shoot. The editor tests use the gold set by Start to
 * tell an affordable item from one that only asks for gold.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	// The cover shoot through its scene manager (GameCoverShootSceneManage).
	public class CoverShootTests
	{
		static T Get<T>(string name) { return Runner.Find(name).GetComponent<T>(); }

		/// <summary>
		/// Passes when the two vectors are less than 0.01 apart, and the failure message shows
		/// both.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

		static string State(string role) { return Get<TallenorRoleEntity>(role).Animation.animator.CurrentState; }

		static void Start(int gold = 0)
		{
			Runner.Start("CoverShoot");
			Runner.Execute("wait 3");
			// Gold is set after the scene has loaded, so each test starts from the balance it
			// passes.
			CharacterProfileData.Instance.GoldNum = gold;
		}

		[Fact]
		public void ThemesDropInAndAPickDeselectsTheOthersWhileAnRVThemeStaysLocked()
		{
			Runner.Start("CoverShoot");
			// Before the three-second wait, Theme0 is still above the screen (y from 700 to 768).
			// After the wait it has dropped to (-300, -300).
			Assert.InRange(Runner.Find("Theme0").transform.localPosition.y, 700f, 768f);
			Runner.Execute("wait 3");
			Near(new Vector3(-300, -300, 0), Runner.Find("Theme0").transform.localPosition);
			Assert.Equal(1, CovershootRecordData.Instance.EnterTime);
			Assert.True(State("Mia") == "com_standby" && Get<TallenorRoleEntity>("Marry").gameObject.activeInHierarchy);

			Runner.Execute("click Theme1");
			Assert.True(Logged("Ads: ready? False"));
			// With no video ready, the reward-video theme stays locked and is not selected.
			Assert.True(Get<CSStartItem>("Theme1").StateControl.IsLocked && !Shown("Themes/Theme1/selected"));
			Runner.Execute("click Theme0");
			Runner.Execute("wait 4");
			Runner.Execute("click Theme2");
			Assert.True(Shown("Themes/Theme2/selected") && !Shown("Themes/Theme0/selected"));
			Assert.True(Logged("Flurry: CoverShoot_Theme_Selected {Theme=Sport}"));
			// Choosing Theme2 stores index 2 and an unlocked state. Theme1 keeps showing its coin
			// reward.
			Assert.Equal(2, CovershootRecordData.Instance.SelectCoverIndex);
			Assert.False(CovershootRecordData.Instance.SelectCoverLockState);
			Assert.Equal("+4000", Runner.Find("Theme1").transform.Find("coinText").GetComponent<Text>().text);
		}

		[Fact]
		public void AWatchedVideoUnlocksAnRVThemeAndSelectsIt()
		{
			Start();
			// With a video ready, a click on Theme1 unlocks the Party cover and chooses it in one
			// step.
			AdsService.Ready = true;
			Runner.Execute("click Theme1");
			Assert.True(Logged("Flurry: CoverShoot_Theme_Selected {Theme=Party}"));
			Assert.True(TallenorRoot.GetInstance<TallenorDressStateModel>().IsPurchased("Covershoot_Party"));
			Assert.True(CovershootRecordData.Instance.SelectCoverLockState);
			Assert.Equal("coverShoot/cover_01", Runner.Find("Curtain").GetComponent<Renderer>().material.mainTexture.name);
		}

		[Fact]
		public void APickDressesTheStageMovesTheCameraInAndTakesThePhotoAsAPng()
		{
			Runner.Start("CoverShoot");
			Transform cam = Runner.Find("Main Camera").transform;
			Near(new Vector3(0, 1, -10), cam.localPosition);
			Runner.Execute("wait 3");
			// The camera starts at (0, 1, -10) and has drifted to x ≈ 0.1 after three seconds. It
			// is compared to two decimals.
			Assert.Equal(0.1f, cam.localPosition.x, 2);
			var shown = new List<bool>();
			// Records each bool that the cover-show signal sends during the shoot.
			TallenorRoot.GetInstance<CSCoverShowSingal>().AddListener(shown.Add);

			Runner.Execute("click Theme2");
			Assert.Equal("coverShoot/cover_02", Runner.Find("Curtain").GetComponent<Renderer>().material.mainTexture.name);
			Assert.Null(Runner.Find("NormalCurtain"));
			// Touch is off from the pick until the photo is done.
			Assert.False(TallenorMainController.Instance.TouchEnable);
			Runner.Execute("wait 1.3");
			// After 1.3 s the camera has moved in to (0, 1.2, -7) and tilted down by 5°, while the
			// model poses and her voice plays.
			Near(new Vector3(0, 1.2f, -7), cam.localPosition);
			Assert.Equal(5f, cam.localEulerAngles.x, 2);
			Assert.Equal(1.2f, Runner.Find("photoBg").transform.localScale.x, 3);
			Assert.Equal("photo_camera01", State("Tallenor"));
			Assert.True(Logged("Audio: play voice/player@photo_camera01"));
			Runner.Execute("wait 2.5");

			var view = Get<CoverShootPhotoView>("Photo");
			// The signal fired twice, first true and then false.
			Assert.Equal(new[] { true, false }, shown);
			Texture2D shot = view.Photo.sprite.texture;
			Assert.Equal(514, shot.width);
			Assert.Equal(768, shot.height);
			Assert.StartsWith(Path.Combine(Application.temporaryCachePath, "shot_"), view.SavePath);
			// The first four bytes are the PNG signature, so the saved file is a PNG.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(view.SavePath).Take(4));
			Assert.Equal(0.4f, view.Photo.transform.localScale.x, 2);
			Assert.True(Shown("Photo/m_Selected") && Shown("Cover/m_Nomal_Bg") && !Shown("Cover/m_SelectedCover"));
			Assert.True(TallenorMainController.Instance.TouchEnable);
			Assert.Equal("com_standby", State("Tallenor"));
			Assert.Equal(view.Photo.sprite, Runner.Find("Result").transform.Find("m_Photo").GetComponent<Image>().sprite);
			Runner.Execute("wait 0.5");
			// Half a second after the photo, the camera has eased back to x ≈ 0.05.
			Assert.Equal(0.05f, cam.localPosition.x, 2);
			view.gameObject.SetActive(false);
			// Hiding the photo view drops its sprite.
			Assert.Null(view.Photo.sprite);
		}

		[Fact]
		public void TheResultOpensTheEditorWithGoldAndFansLocksTheShootForSixHoursAndSureGoesToTheMap()
		{
			Start();
			Runner.Execute("click Theme0");
			Runner.Execute("wait 4");
			Runner.Execute("click Result");
			Assert.True(Shown("Editor/editPanelBG") && Shown("Editor/mainTexture/m_Photo"));
			Assert.True(Logged("Flurry: Main_Scene_Lock"));
			// Clicking the result locks the CoverShoot scene at once. The gold and fans arrive
			// within three seconds.
			Assert.True(TallenorRoot.GetInstance<GameGlobalData>().IsSceneLock(TallenorSceneID.CoverShoot));
			Runner.Execute("wait 3");
			Assert.Equal(2000, CharacterProfileData.Instance.GoldNum);
			Assert.Equal(20, CharacterProfileData.Instance.FunsNum);
			Assert.True(Logged("Flurry: Coins_Earned {Scene=CoverShoot_CoverShootResult"));

			Runner.Execute("click sureButton");
			Runner.Execute("wait 3");
			Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			// The map's countdown starts at 05:59, just under the six-hour lock.
			Assert.StartsWith("05:59", Get<Text>("m_CountTimeText").text);
		}

		[Fact]
		public void TheBackKeyGoesToTheMap()
		{
			Start();
			Runner.Execute("back");
			Runner.Execute("wait 3");
			Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		// Dress and shoes from PopShop, and stockings added, match the Sport cover after the Dressup salon: 60 + 30 + 20 + 10 + 20.
		[Fact]
		public void ClothesFromTheCoversWardrobesRaiseTheFans()
		{
			Runner.Start("DressupPopShop");
			Runner.Execute("wait 3");
			Runner.Execute("scene CoverShoot");
			Runner.Execute("wait 3");
			// The stockings are added by hand after the scene change, so they count alongside the
			// PopShop dress and shoes.
			Get<TallenorRoleEntity>("Mia").Dress.AddDressItem("stockings_001");
			Runner.Execute("click Theme2");
			Runner.Execute("wait 4");
			Runner.Execute("click Result");
			Runner.Execute("wait 3");
			Assert.True(Logged("fashionScore is : 140"));
			Assert.Equal(3600 * 140 / 300 + 20, CharacterProfileData.Instance.FunsNum);
		}

		[Fact]
		public void TheEditorListsItemsShowsABoughtCoverAndPlacesDragsTurnsAndDeletesAStickerTheRVOneStaysLocked()
		{
			// Starts with 250 gold, so the gold item bought below costs 250 − 150 = 100.
			Start(250);
			Transform grid = GameObject.Find("Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup").transform;
			Assert.Equal(6, grid.childCount);
			Runner.Execute("click PhotoItemButton");
			// The click by bare name reaches the reward-video cover, and with no video it only
			// logs.
			Assert.True(Logged("AdsControl: no reward video ready for Covershoot_Cover_06"));
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Runner.Execute("wait 0.6");
			Assert.Equal(150, CharacterProfileData.Instance.GoldNum);
			Assert.Equal("coverShoot/cover/cover_01", Get<Image>("coverImage").sprite.name);
			// Clicking the chosen cover again removes it.
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Assert.Null(Runner.Find("coverImage"));

			Runner.Execute("click StickerTab");
			Runner.Execute("wait 0.5");
			Assert.Equal(8, grid.childCount);
			Assert.Equal(8, grid.GetComponentsInChildren<PhotoStickerItemButton>().Length);
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoStickerItemButton");
			Runner.Execute("wait 0.6");
			Transform sticker = Runner.Find("sticker").transform;
			// A new sticker is placed at half size and takes the selection border as its parent.
			Assert.Equal(0.5f, sticker.localScale.x);
			Assert.Equal(sticker, Runner.Find("mSelectBorder").transform.parent);

			Runner.Execute("drag sticker 400 500");
			Near(new Vector2(400, 500), Runner.ScreenPoint(sticker.gameObject));
			// Dragging the handle both scales the sticker, here to between 2.3 and 2.5, and turns
			// it.
			Runner.Execute("drag Handle 500 300");
			Near(new Vector2(500, 300), Runner.ScreenPoint(Runner.Find("Handle")));
			Assert.InRange(sticker.localScale.x, 2.3f, 2.5f);
			Assert.NotEqual(0f, sticker.localEulerAngles.z);

			// Dragging the sticker to 900,100 deletes it along with its border.
			Runner.Execute("drag sticker 900 100");
			Assert.Null(Runner.Find("sticker"));
			Assert.Null(Runner.Find("mSelectBorder"));
		}

		[Fact]
		public void AGoldItemWithTooLittleGoldOnlyAsksForGold()
		{
			// 50 gold is less than the item's price of 100, so only the gold popup opens. Gold and
			// the cover stay unchanged.
			Start(50);
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Assert.NotNull(Runner.Find("NeedBuyGoldPopup"));
			Assert.Equal(50, CharacterProfileData.Instance.GoldNum);
			Assert.Null(Runner.Find("coverImage"));
		}
	}
}
