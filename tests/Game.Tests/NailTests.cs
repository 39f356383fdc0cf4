/*
 * Drives the nail salon scene through the test runner's text commands and checks what the player
 * sees and what the game stores. Pick enters the salon and selects the left girl, and returns her
 * nail control. Put opens a tab and drags one item onto a screen point or a named object. Painted
 * reads the first finger's nail texture. Most tests must call Pick first, because GetItem,
 * GetPaintKit and the nail panel only exist once a girl has been chosen.
 */
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	public class NailTests
	{
		// Starts the nail salon and taps Mia (on the left) on her body: her hands are shown.
		static CCNailControl Pick()
		{
			// The three-second wait lets the girls line up before the tap; tapping earlier would
			// miss Mia.
			Runner.Start("Nail");
			Runner.Execute("wait 3");
			Runner.Execute("tap 283 332");
			Runner.Execute("wait 2");
			// The path is looked up only after the two-second wait, once the camera has moved to
			// her hands.
			return GameObject.Find("MainRoles/Mia/nail_root").GetComponent<CCNailControl>();
		}

		// Opens the category's tab (the camera settles) and drags the item onto the point.
		static void Put(string category, string item, string to = "512 384")
		{
			// The tab buttons are named by prefixing the category, so "shape" becomes
			// "nailsalon_shape".
			Runner.Execute("click nailsalon_" + category);
			Runner.Execute("wait 0.6");
			// The target can be "x y" screen coordinates or an object name, as the bracelet case
			// passes BraceletsCollider.
			Runner.Execute("drag " + item + " " + to);
		}

		/// <summary>
		/// Counts the non-white pixels in the base texture (material slot 0) of finger 1's shape
		/// model, so 0 means an unpainted nail.
		/// </summary>
		static int Painted(CCNailControl nail)
		{
			var tex = (Texture2D)nail.GetItem(NailCategory.Shape, 1).GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture;
			return tex.GetPixels().Count(p => p != Color.white);
		}

		[Fact]
		public void ThreeGirlsStandInLineAndATapOnOneBringsTheCameraToHerHandsAndOpensTheNailPanel()
		{
			Runner.Start("Nail");
			Runner.Execute("wait 3");
			// The girls stand 0.8 units apart, centred on x = 0, in the order Mia, Tallenor,
			// Marry.
			Assert.Equal(new[] { -0.8f, 0f, 0.8f }, new[] { "Mia", "Tallenor", "Marry" }.Select(n => Runner.Find(n).transform.position.x));
			Assert.False(Shown("NailPanel"));

			Runner.Execute("tap 283 332");
			Runner.Execute("wait 2");
			// Choosing a girl moves the camera to (0, 0, -1) and brings her to the centre at x =
			// 0.
			Assert.Equal(new Vector3(0, 0, -1), Camera.main.transform.position);
			Assert.Equal(0f, Runner.Find("Mia").transform.position.x);
			Assert.Equal(7, Runner.Find("Categories").transform.childCount);
			Assert.True(Shown("nailsalon_bracelets") && Shown("nailsalon_Shape_005") && Shown("NailClearButton"));
			Assert.True(Logged("Character_Selected_per_Scene_Entry {None=1 of character selected}"));
			Assert.True(TallenorMainController.Instance.TouchEnable);
			// In the normal finger state the brush is 30 by 30; TheFingerHandButton test shows the
			// open hand halves it to 15.
			Assert.Equal(new Vector2(30, 30), GameObject.Find("MainRoles/Mia/nail_root").GetComponent<CCNailControl>().GetPaintKit(1).CurrentBrush.Size);
		}

		[Fact]
		public void TheMapButtonLeavesTheLineUpForTheMap()
		{
			Runner.Start("Nail");
			Runner.Execute("wait 3");
			Runner.Execute("click Map");
			Runner.Execute("wait 3");
			Assert.Equal("Map", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void AnItemDroppedOffTheHandDecoratesNothing()
		{
			CCNailControl nail = Pick();
			// (150, 150) lies off the hand, so the finger keeps its default shape model nail_a_01.
			Put("shape", "nailsalon_Shape_001", "150 150");
			Assert.Equal("nail_a_01", nail.GetItem(NailCategory.Shape, 1).name);
		}

		[Theory]
		[InlineData("shape", "nailsalon_Shape_001", "512 384", NailCategory.Shape, 1, "nail_b_01")]
		[InlineData("pattern", "nailsalon_Pattern_001", "512 384", NailCategory.Pattern, 1, "nailsalon_pattern_001")]
		[InlineData("rhinestone", "nailsalon_Rhinestone_002", "512 384", NailCategory.Rhinestone, 1, "nailsalon_rhinestone_001")]
		[InlineData("ring", "nailsalon_Ring_002", "512 384", NailCategory.Ring, 6, "ring_002")]
		[InlineData("bracelets", "nailsalon_Bracelets_001", "BraceletsCollider", NailCategory.Bracelets, 1, "nail_bracelet_001")]
		public void AnItemDraggedOntoTheHandGoesOnItAndTheEraserTakesItOff(string tab, string item, string to, NailCategory category, int finger, string model)
		{
			CCNailControl nail = Pick();
			Put(tab, item, to);
			Assert.Equal(model, nail.GetItem(category, finger).name);

			// The eraser is dropped on the same target. It puts the shape back to its default
			// model and removes every other category's item, which then reads as null.
			Runner.Execute("drag NailClearButton " + to);
			Runner.Execute("wait 0.1");
			NailItemTag left = nail.GetItem(category, finger);
			// left can be null after erasing, so its name is only read when an item is still
			// there.
			Assert.Equal(category == NailCategory.Shape ? "nail_a_01" : null, left != null ? left.name : null);
		}

		[Fact]
		public void PatternAndRhinestoneTakeTheirMaterialSlotsAndPushEachOtherOff()
		{
			CCNailControl nail = Pick();
			Put("pattern", "nailsalon_Pattern_001");
			Material[] slots = nail.GetItem(NailCategory.Shape, 1).GetComponent<SkinnedMeshRenderer>().materials;
			// A pattern fills material slot 1 of the nail's renderer.
			Assert.Equal("nail/pattern/pattern_002", slots[1].mainTexture.name);
			Put("rhinestone", "nailsalon_Rhinestone_001");
			slots = nail.GetItem(NailCategory.Shape, 1).GetComponent<SkinnedMeshRenderer>().materials;
			// A rhinestone fills slot 2, empties slot 1 and drops the Pattern item, so the two
			// never stay on the nail together.
			Assert.Null(slots[1]);
			Assert.Equal("nail/rhinestone/rhinestone_001", slots[2].mainTexture.name);
			Assert.Null(nail.GetItem(NailCategory.Pattern, 1));
		}

		[Fact]
		public void PolishAndStickerPaintTheNailWhereTheBrushWentAndTheEraserWipesThem()
		{
			CCNailControl nail = Pick();
			// Both brush textures are filled with solid colours first, so every stamped pixel is
			// plainly not white and Painted can count it.
			Resources.Load<Texture2D>("nail/polish/polish_002").SetPixels(Enumerable.Repeat(Color.red, 16).ToArray());
			Resources.Load<Texture2D>("nail/sticker/sticker_001").SetPixels(Enumerable.Repeat(Color.blue, 16).ToArray());
			Put("polish", "nailsalon_Polish_001", "512 400");
			int polished = Painted(nail);
			// The upper bound is 512 * 512 / 2 = 131072 pixels, so one drag must paint something
			// but less than half of the texture.
			Assert.InRange(polished, 1, 512 * 512 / 2);
			Runner.Execute("drag NailClearButton 512 400");
			Assert.Equal(0, Painted(nail));

			Put("sticker", "nailsalon_Sticker_001", "512 400");
			// A sticker dropped on the same point paints exactly as many pixels as the polish did,
			// so both use the same brush footprint.
			Assert.Equal(polished, Painted(nail));
		}

		[Fact]
		public void ALockedItemAsksForGoldFirstAndIsUsableOnceBought()
		{
			CCNailControl nail = Pick();
			// Shape_004 is locked. With too little gold, the drop shows the buy popup and the nail
			// keeps nail_a_01.
			Put("shape", "nailsalon_Shape_004");
			Assert.True(Shown("NeedBuyGoldPopup"));
			Assert.Equal("nail_a_01", nail.GetItem(NailCategory.Shape, 1).name);
			Runner.Execute("click Close");

			CharacterProfileData.Instance.GoldNum = 100;
			// With 100 gold, the first drag buys the item for 40 gold, leaving 60. It also records
			// the item in nailStateData.json but does not put it on the nail.
			Runner.Execute("drag nailsalon_Shape_004 512 384");
			Assert.Equal(60, CharacterProfileData.Instance.GoldNum);
			Assert.Contains("nailsalon_Shape_004", File.ReadAllText(Path.Combine(Runner.DataDir, "nailStateData.json")));
			Assert.Equal("nail_a_01", nail.GetItem(NailCategory.Shape, 1).name);
			// Only the next drag of the bought item applies its model, nail_e_01.
			Runner.Execute("drag nailsalon_Shape_004 512 384");
			Assert.Equal("nail_e_01", nail.GetItem(NailCategory.Shape, 1).name);
		}

		[Fact]
		public void TheFingerHandButtonSwitchesTheHandStateAndTheBrushSize()
		{
			CCNailControl nail = Pick();
			Image button = Runner.Find("NailStateButton").GetComponent<Image>();
			Assert.Equal("m_SpiteFinger", button.sprite.name);
			Runner.Execute("click NailStateButton");
			Assert.Equal(NailHandState.Open, nail.m_HandState);
			// The open hand sets the brush to 15 by 15 and shows the hand sprite. Switching back
			// restores 30 by 30, which is checked on kit 3 to show that the change is not limited
			// to kit 1.
			Assert.Equal(new Vector2(15, 15), nail.GetPaintKit(1).CurrentBrush.Size);
			Assert.Equal("m_SpiteHand", button.sprite.name);
			Runner.Execute("click NailStateButton");
			Assert.Equal(NailHandState.Normal, nail.m_HandState);
			Assert.Equal(new Vector2(30, 30), nail.GetPaintKit(3).CurrentBrush.Size);
			Assert.Equal("m_SpiteFinger", button.sprite.name);
		}

		[Fact]
		public void ThePhotoButtonFramesTheWristAndOpensTheShotWhoseSaveButtonSavesAndCloses()
		{
			Pick();
			Runner.Execute("click nail_photo");
			Runner.Execute("wait 1");
			// The photo frames the wrist with the camera at (-0.1, 0, -1.5). The shot is written
			// to the data directory before Save is pressed.
			Assert.Equal(new Vector3(-0.1f, 0, -1.5f), Camera.main.transform.position);
			Assert.NotNull(Runner.Find("m_Picture").GetComponent<Image>().sprite);
			string photo = Path.Combine(Runner.DataDir, "PartyEntrance_Photo.png");
			Assert.True(File.Exists(photo));

			Runner.Execute("click Save");
			// Save sends the photo's full path to the album and closes the nail_shot panel.
			Assert.True(Logged("Album: save " + Runner.DataDir + "/PartyEntrance_Photo.png"));
			Assert.False(Shown("nail_shot"));
		}

		[Fact]
		public void BackReturnsToTheLineUpAnInterstitialIsAskedForAfterTwoGirlsAndNextEntersTheHairSalon()
		{
			Pick();
			Runner.Execute("back");
			Runner.Execute("wait 1");
			Assert.False(Shown("NailPanel"));
			// Going back puts the camera at (0, 1, -5) and Mia back at x = -0.8. After the first
			// girl no interstitial readiness is queried.
			Assert.Equal(new Vector3(0, 1, -5), Camera.main.transform.position);
			Assert.Equal(-0.8f, Runner.Find("Mia").transform.position.x, 2);
			Assert.True(Logged("Back_to_Character_Selection"));
			Assert.False(Logged("Ads: ready?"));

			// (512, 332) taps the middle of the line-up. Selecting a second role is what triggers
			// the first "ready?" query, which answers False here.
			Runner.Execute("tap 512 332");
			Runner.Execute("wait 2");
			Runner.Execute("click nail_select_role");
			Runner.Execute("wait 1");
			Assert.True(Logged("Ads: ready? False"));

			Runner.Execute("click Next");
			Runner.Execute("wait 3");
			Assert.Equal("Hairsalon", SceneManager.GetActiveScene().name);
		}
	}
}
