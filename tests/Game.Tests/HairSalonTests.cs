/*
 * Plays the Hairsalon scene through Runner commands and direct EventSystem pointer events. It
 * covers picking a girl, the wash steps, the comb, paid style and color items, and going back to
 * the line-up. Pick taps a screen point (by default the middle girl) and returns CurRole. ToStyle
 * skips the washing by sending the Direr step signal. Rub and ClickItem send drag events to a
 * named tool, or a click to an item button found by icon index. Results are read from scene
 * objects, HairSalonData's completed steps, counted log lines and JSON files in the run's data
 * folder.
 */
using System.IO;
using System.Linq;
using Player;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
	public class HairSalonTests
	{
		static HairSalonRoleControl Roles { get { return Runner.Find("HairSalon").GetComponent<HairSalonRoleControl>(); } }

		/// <summary>
		/// Returns only her first hair id, and throws if she wears none.
		/// </summary>
		static string Hair(string role) { return Runner.Find(role).GetComponent<TallenorRoleEntity>().Dress.GetDressIdsByCategory("hair")[0]; }

		/// <summary>
		/// Counts matching log lines, so a test can tell an event logged once from one logged
		/// again.
		/// </summary>
		static int LogCount(string text) { return Debug.lines.Count(l => l.Contains(text)); }

		// Starts the salon and taps the middle girl (Tallenor); the camera is in and the tray open.
		static HairSalonRoleEntity Pick(string point = "526 400")
		{
			Runner.Start("Hairsalon");
			Runner.Execute("tap " + point);
			Runner.Execute("wait 2");
			return Roles.CurRole;
		}

		// Skips the washing: the dryer reports its step done, and the comb and the style panel come.
		static void ToStyle()
		{
			TallenorRoot.GetInstance<HairSalonToNextStepSignal>().Dispatch(HairsalonCategory.Direr);
			Runner.Execute("wait 1.5");
		}

		// Holds the tool over each screen point for some frames in one drag, as a finger rubs.
		static void Rub(string tool, int frames, params Vector2[] points)
		{
			GameObject go = Runner.Find(tool);
			// Both position and pressPosition start at the tool's own screen point, so the drag
			// begins on the tool before position is moved.
			var e = new PointerEventData(EventSystem.current) { position = Runner.ScreenPoint(go), pressPosition = Runner.ScreenPoint(go) };
			ExecuteEvents.Execute(go, e, ExecuteEvents.beginDragHandler);
			foreach (Vector2 p in points)
			{
				// Each point gets the given number of drag events, each followed by one engine
				// frame. For example, 10 frames over 3 points gives the shower 30 drag frames.
				for (int i = 0; i < frames; i++)
				{
					e.position = p;
					ExecuteEvents.Execute(go, e, ExecuteEvents.dragHandler);
					EngineLoop.Frame();
				}
			}
			ExecuteEvents.Execute(go, e, ExecuteEvents.endDragHandler);
			Runner.Execute("wait 1.2");
		}

		static void ClickItem(int index)
		{
			// First throws when no button has that iconIndex, so a missing item fails the test
			// right here.
			GameObject item = Object.FindObjectsOfType<HairSalonItemButton>().First(b => b.iconIndex == index).gameObject;
			ExecuteEvents.Execute(item, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
			Runner.Execute("wait 1");
		}

		[Fact]
		public void TappingAGirlOfTheLineUpTurnsHerMovesTheCameraInAndOpensTheTray()
		{
			Runner.Start("Hairsalon");
			// Before any pick the girls wear hair_001_001, hair_002_001 and hair_003_001, and no
			// Shampoo tool exists yet.
			Assert.Equal(new[] { "hair_001_001", "hair_002_001", "hair_003_001" }, new[] { Hair("Mia"), Hair("Tallenor"), Hair("Marry") });
			Assert.Null(Runner.Find("Shampoo"));
			HairSalonRoleEntity tallenor = Pick();
			Assert.Equal("Tallenor", tallenor.role.name);
			Assert.Equal(0f, tallenor.role.transform.localEulerAngles.y, 1);
			Assert.Equal(new Vector3(-0.03f, 1.01f, -0.94f), Camera.main.transform.localPosition);
			Assert.Equal("hairsalon_animator", tallenor.role.Animation.animator.runtimeAnimatorController.name);
			Assert.NotNull(Runner.Find("Shampoo"));
			// The pick must log the selection event exactly once, with Hairsalon=2.
			Assert.Equal(1, LogCount("Character_Selected_per_Scene_Entry {Hairsalon=2 of character selected}"));
		}

		[Fact]
		public void ShampooShowerDryerAndCombEachFinishTheirStepAndMoveOn()
		{
			Pick();
			HairsalonWaterItem[] spots = Object.FindObjectsOfType<HairsalonWaterItem>();
			Rub("Shampoo", 10, new Vector2(512, 660));
			// Ten frames of shampoo on one point must bring every foam spot to alpha 1 and record
			// only the Shampoo step.
			Assert.All(spots, s => Assert.Equal(1f, s.m_pao.color.a));
			Assert.Equal(new[] { HairsalonCategory.Shampoo }, HairSalonData.Instance.completeStepList);

			Rub("Shower", 10, new Vector2(462, 660), new Vector2(512, 660), new Vector2(562, 660));
			Assert.All(spots, s => Assert.False(s.m_pao.gameObject.activeSelf));
			Assert.All(spots, s => Assert.Equal(1f, s.m_water.color.a));
			Assert.All(spots, s => Assert.NotNull(s.GetComponentInChildren<HairSalonDropWaterControl>()));
			HairSalonDyeWaterHideControl headWater = Roles.HeadWater;
			Assert.Equal(1f, headWater.s16.material.color.a);

			// The dryer is held 25 frames at each of five points across the head. It must remove
			// the drip controls, clear both head water layers, record the third step and remove
			// itself.
			Rub("Dryer", 25, new Vector2(462, 660), new Vector2(487, 660), new Vector2(512, 660), new Vector2(537, 660), new Vector2(562, 660));
			Assert.All(spots, s => Assert.Null(s.GetComponentInChildren<HairSalonDropWaterControl>()));
			Assert.Equal(0f, headWater.s16.material.color.a);
			Assert.Equal(0f, headWater.s25.material.color.a);
			Assert.Equal(new[] { HairsalonCategory.Shampoo, HairsalonCategory.Shower, HairsalonCategory.Direr }, HairSalonData.Instance.completeStepList);
			Assert.Null(Runner.Find("Dryer"));
			// By then the color-change sound must have played exactly three times.
			Assert.Equal(3, LogCount("Audio: play sound_effect/hair_salon_changing_color"));

			// A long comb rub and then a short one must start and stop the comb sound only once
			// each.
			Rub("Comb", 40, new Vector2(512, 594));
			Rub("Comb", 10, new Vector2(512, 594));
			Assert.Equal(1, LogCount("Audio: play sound_effect/hair_salon_comb"));
			Assert.Equal(1, LogCount("Audio: stop sound_effect/hair_salon_comb"));
		}

		[Fact]
		public void StyleTabsChangeHerHairItemAndEachLockedItemCostsFortyGold()
		{
			Pick();
			ToStyle();
			// The style tab lists eight items. Item 3 is locked, so with too little gold it opens
			// NeedBuyGoldPopup and her hair stays hair_001_001.
			Assert.Equal(8, Object.FindObjectsOfType<HairSalonItemButton>().Length);
			ClickItem(3);
			Assert.NotNull(Runner.Find("NeedBuyGoldPopup"));
			Assert.Equal("hair_001_001", Hair("Tallenor"));

			CharacterProfileData.Instance.GoldNum = 100;
			ClickItem(3);
			Runner.Execute("click Color");
			Runner.Execute("wait 1");
			Assert.Equal(21, Object.FindObjectsOfType<HairSalonItemButton>().Length);
			ClickItem(7);
			Assert.Equal("hair_003_007", Hair("Tallenor"));
			// Starting from 100 gold, style 3 and color 7 give hair_003_007 and leave 20 gold, so
			// 100 - 40 - 40. The bought pair is written to nailStateData.json.
			Assert.Equal(20, CharacterProfileData.Instance.GoldNum);
			Assert.Contains("[\"HairDress_003\",\"HairColor_007\"]", File.ReadAllText(Path.Combine(Runner.DataDir, "nailStateData.json")));
		}

		[Fact]
		public void DragTurnsHerAndBackReturnsToTheLineUp()
		{
			HairSalonRoleEntity tallenor = Pick();
			AdsService.Ready = true;
			ToStyle();
			Runner.Execute("swipe 300 400 500 400");
			// A 200 pixel swipe to the right must turn her to 270 degrees.
			Assert.Equal(270f, tallenor.role.transform.localEulerAngles.y, 1);
			Runner.Execute("back");
			Runner.Execute("wait 2");
			Assert.Equal(new Vector3(-0.03f, 1.068f, -1.436f), Camera.main.transform.localPosition);
			Assert.Null(Runner.Find("Comb"));
			Assert.Equal(1, LogCount("Back_to_Character_Selection {Scene=Hairsalon}"));
			// Ads are ready, yet the first back shows no interstitial. After a second pick (Mia,
			// at 757 400) the next back shows one.
			Assert.Equal(0, LogCount("Ads: show interstitial"));

			Runner.Execute("tap 757 400");
			Runner.Execute("wait 2");
			Assert.Equal("Mia", Roles.CurRole.role.name);
			Runner.Execute("back");
			Runner.Execute("wait 2");
			Assert.Equal(1, LogCount("Ads: show interstitial"));
		}

		[Fact]
		public void TheSceneEndPutsEachGirlsSavedHairBackAndCountsAChangedOne()
		{
			// SetHairShape(4, true) changes Tallenor's hair. After a second pick at 294 400, the
			// two backs leave the salon.
			Pick().SetHairShape(4, true);
			Runner.Execute("back");
			Runner.Execute("wait 2");
			Runner.Execute("tap 294 400");
			Runner.Execute("wait 2");
			Runner.Execute("back");
			Runner.Execute("wait 2");
			Runner.Execute("back");
			Runner.Execute("wait 2");
			Assert.Null(Runner.Find("Tallenor"));
			// In MainRoles Tallenor keeps hair_004_001 and Marry keeps hair_003_001, and one salon
			// completion is saved to GameCenterRecord.json.
			Assert.Equal("hair_004_001", Runner.Find("MainRoles").transform.Find("Tallenor/model").Cast<Transform>().First(t => t.name.StartsWith("hair_")).name);
			Assert.NotNull(Runner.Find("MainRoles").transform.Find("Marry/model/hair_003_001"));
			Assert.Contains("\"completeHairSclonTime\":1", File.ReadAllText(Path.Combine(Runner.DataDir, "GameCenterRecord.json")));
		}
	}
}
