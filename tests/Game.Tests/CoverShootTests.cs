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
	// No cover-shoot scene manager exists: the tests call the public entries it would call.
	public class CoverShootTests
	{
		static T Get<T>(string name) { return Runner.Find(name).GetComponent<T>(); }

		static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

		static void Start(int gold = 0)
		{
			Runner.Start("CoverShoot");
			Runner.Execute("wait 3");
			CharacterProfileData.Instance.GoldNum = gold;
		}

		static List<CSStartItem> Picks(params string[] themes)
		{
			var picked = new List<CSStartItem>();
			foreach (string t in themes) Get<CSStartItem>(t).onPhotoClick = picked.Add;
			return picked;
		}

		[Fact]
		public void ThemesDropInAndATapSelectsOneWhileAnRVThemeStaysLocked()
		{
			Start();
			CSStartItem casual = Get<CSStartItem>("Theme0"), party = Get<CSStartItem>("Theme1");
			Vector3 place = casual.transform.localPosition;
			casual.InitPosition();
			Assert.Equal(768f, casual.transform.localPosition.y);
			casual.Show();
			Runner.Execute("wait 0.9");
			Near(place, casual.transform.localPosition);

			List<CSStartItem> picked = Picks("Theme0", "Theme1");
			Runner.Execute("click Theme0");
			Runner.Execute("click Theme1");
			Assert.Equal(new[] { casual }, picked);
			Assert.True(Shown("Themes/Theme0/selected") && !Shown("Themes/Theme1/selected"));
			Assert.True(Logged("Flurry: CoverShoot_Theme_Selected {Theme=Casual}"));
			Assert.True(Logged("Ads: ready? False"));
			Assert.True(party.StateControl.IsLocked);
			Assert.Equal("+2000", Runner.Find("Theme0").transform.Find("coinText").GetComponent<Text>().text);
			Assert.Equal("+4000", Runner.Find("Theme1").transform.Find("coinText").GetComponent<Text>().text);
		}

		[Fact]
		public void AWatchedVideoUnlocksAnRVThemeAndSelectsIt()
		{
			Start();
			List<CSStartItem> picked = Picks("Theme1");
			AdsService.Ready = true;
			Runner.Execute("click Theme1");
			Assert.Equal(new[] { Get<CSStartItem>("Theme1") }, picked);
			Assert.True(Logged("Flurry: CoverShoot_Theme_Selected {Theme=Party}"));
			Assert.True(TallenorRoot.GetInstance<TallenorDressStateModel>().IsPurchased("Covershoot_Party"));
		}

		[Fact]
		public void ASelectedCoverDressesTheStageAndTheCameraDriftsAndMovesToAPreset()
		{
			Runner.Start("CoverShoot");
			Transform cam = Runner.Find("Main Camera").transform;
			Near(new Vector3(0, 1, -10), cam.localPosition);
			Runner.Execute("wait 3");
			Assert.Equal(0.1f, cam.localPosition.x, 2);

			var cover = TallenorRoot.GetInstance<CSStartSelectedSingal>();
			cover.Dispatch(2, false);
			Assert.Equal("coverShoot/cover_02", Runner.Find("Curtain").GetComponent<Renderer>().material.mainTexture.name);
			Assert.Null(Runner.Find("NormalCurtain"));
			Assert.Equal("coverShoot/cover_02", GameObject.Find("Canvas/Cover").transform.Find("m_SelectedCover").GetComponent<Image>().sprite.texture.name);
			cover.Dispatch(9, false);
			Assert.Equal("coverShoot/cover_02", Runner.Find("Curtain").GetComponent<Renderer>().material.mainTexture.name);

			Get<CoverShootCameraControl>("Main Camera").MoveIn(1);
			Runner.Execute("wait 1.3");
			Near(new Vector3(0, 1.2f, -7), cam.localPosition);
			Assert.Equal(5f, cam.localEulerAngles.x, 2);
			Assert.Equal(1.2f, Runner.Find("photoBg").transform.localScale.x, 3);
			Runner.Execute("wait 3");
			Assert.Equal(0.05f, cam.localPosition.x, 2);
		}

		[Fact]
		public void APosePlaysItsVoice()
		{
			Start();
			CCCharacterAnimation animation = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.Animation;
			animation.Play(CoverPageData.Instance.CA_CoverPage_Role01_Pos01);
			Assert.Equal("photo_camera01", animation.animator.CurrentState);
			Assert.True(Logged("Audio: play voice/player@photo_camera01"));
		}

		[Fact]
		public void TheCoverPhotoIsSavedAsAPngShownInItsFrameAndLocksTheShootForSixHours()
		{
			Start();
			var view = Get<CoverShootPhotoView>("Photo");
			var shown = new List<bool>();
			TallenorRoot.GetInstance<CSCoverShowSingal>().AddListener(shown.Add);
			view.StartCoroutine(view.TakeShoot());
			Assert.Equal(new[] { true, false }, shown);
			Assert.False(TallenorMainController.Instance.TouchEnable);
			Runner.Execute("wait 1.2");

			Texture2D shot = view.Photo.sprite.texture;
			Assert.Equal(514, shot.width);
			Assert.Equal(768, shot.height);
			Assert.StartsWith(Path.Combine(Application.temporaryCachePath, "shot_"), view.SavePath);
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(view.SavePath).Take(4));
			Assert.Equal(0.4f, view.Photo.transform.localScale.x, 2);
			Assert.True(Shown("Photo/m_Selected") && Shown("Cover/m_Nomal_Bg") && !Shown("Cover/m_SelectedCover"));
			Assert.True(TallenorMainController.Instance.TouchEnable);

			CovershootRecordData.Instance.RecordTime();
			Assert.True(TallenorRoot.GetInstance<GameGlobalData>().IsSceneLock(TallenorSceneID.CoverShoot));
			view.gameObject.SetActive(false);
			Assert.Null(view.Photo.sprite);
		}

		[Fact]
		public void TheEditorListsItemsShowsABoughtCoverAndPlacesDragsTurnsAndDeletesAStickerTheRVOneStaysLocked()
		{
			Start(250);
			Transform grid = GameObject.Find("Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup").transform;
			Assert.Equal(6, grid.childCount);
			Runner.Execute("click PhotoItemButton");
			Assert.True(Logged("AdsControl: no reward video ready for Covershoot_Cover_06"));
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Runner.Execute("wait 0.6");
			Assert.Equal(150, CharacterProfileData.Instance.GoldNum);
			Assert.Equal("coverShoot/cover/cover_01", Get<Image>("coverImage").sprite.name);
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Assert.Null(Runner.Find("coverImage"));

			Runner.Execute("click StickerTab");
			Runner.Execute("wait 0.5");
			Assert.Equal(8, grid.childCount);
			Assert.Equal(8, grid.GetComponentsInChildren<PhotoStickerItemButton>().Length);
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoStickerItemButton");
			Runner.Execute("wait 0.6");
			Transform sticker = Runner.Find("sticker").transform;
			Assert.Equal(0.5f, sticker.localScale.x);
			Assert.Equal(sticker, Runner.Find("mSelectBorder").transform.parent);

			Runner.Execute("drag sticker 400 500");
			Near(new Vector2(400, 500), Runner.ScreenPoint(sticker.gameObject));
			Runner.Execute("drag Handle 500 300");
			Near(new Vector2(500, 300), Runner.ScreenPoint(Runner.Find("Handle")));
			Assert.InRange(sticker.localScale.x, 2.3f, 2.5f);
			Assert.NotEqual(0f, sticker.localEulerAngles.z);

			Runner.Execute("drag sticker 900 100");
			Assert.Null(Runner.Find("sticker"));
			Assert.Null(Runner.Find("mSelectBorder"));
		}

		[Fact]
		public void AGoldItemWithTooLittleGoldOnlyAsksForGold()
		{
			Start(50);
			Runner.Execute("click Canvas/Editor/m_LeftItemPanel/Scroll/m_GridGroup/PhotoItemButton");
			Assert.NotNull(Runner.Find("NeedBuyGoldPopup"));
			Assert.Equal(50, CharacterProfileData.Instance.GoldNum);
			Assert.Null(Runner.Find("coverImage"));
		}
	}
}
