/*
 * Plays the spa scene by driving the runner with screen taps, drags and swipes aimed at points on
 * the chosen girl's face. It checks the line-up, each treatment step, the return to the line-up
 * and the end of the scene. At converts a point on the face, given in 0..1 coordinates, into a
 * screen point for the runner. Pixels and Changed compare the face textures before and after a
 * step, and Plant names the tool that is currently offered. Every helper that reads the face goes
 * through SpaData.CharacterControl, so it needs a girl chosen with Pick first.
 */
using System.Globalization;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
	public class SpaTests
	{
		/// <summary>
		/// The face layers whose mask textures StartWithArt recolours.
		/// </summary>
		static readonly SpaCategory[] Layers = { SpaCategory.Cleanser, SpaCategory.Mask, SpaCategory.Nosestrip, SpaCategory.Steam, SpaCategory.Pouch, SpaCategory.Concealer };

		static SpaCharacterControl Girl(int i) { return Runner.Find("Girl" + i).GetComponent<SpaCharacterControl>(); }

		static Material Face { get { return SpaData.CharacterControl.HeadCollider.GetComponent<Renderer>().material; } }

		static Color[] Pixels(string prop) { return ((Texture2D)Face.GetTexture(prop)).GetPixels(); }

		/// <summary>
		/// Compares pixels by index, so the snapshot must come from a texture of the same size as
		/// the current one.
		/// </summary>
		static int Changed(Color[] before, string prop) { return Pixels(prop).Where((c, i) => c != before[i]).Count(); }

		/// <summary>
		/// Gives "none" when no tool is offered, which is how the end of the steps is detected.
		/// </summary>
		static string Plant { get { GameObject p = Object.FindObjectOfType<SpaPlantControl>().m_Plant; return p != null ? p.name : "none"; } }

		// The screen point over (u, v) of the chosen girl's face.
		static string At(float u, float v)
		{
			// (u, v) picks a point on the head collider's local unit square at z = 0.5. For
			// example, (0.5, 0.5) maps to local (0, 0, 0.5), its centre.
			Vector3 s = Camera.main.WorldToScreenPoint(SpaData.CharacterControl.HeadCollider.transform.TransformPoint(new Vector3(u - 0.5f, v - 0.5f, 0.5f)));
			// Coordinates are rounded with no decimals and formatted with the invariant culture,
			// so the runner always gets text such as "312 401".
			return string.Format(CultureInfo.InvariantCulture, "{0:F0} {1:F0}", s.x, s.y);
		}

		static void Drag(string tool, float u, float v, float hold = 0f)
		{
			// A hold time above zero is added as a third argument and keeps the tool pressed down.
			// Steam and perfume use 2.7 seconds.
			Runner.Execute("drag " + tool + " " + At(u, v) + (hold > 0f ? " " + hold.ToString(CultureInfo.InvariantCulture) : ""));
			Runner.Execute("wait 0.3");
		}

		static void DragAll(string tool, float[] uvs)
		{
			// uvs holds flat u, v pairs, so it must have an even length.
			for (int i = 0; i < uvs.Length; i += 2) Drag(tool, uvs[i], uvs[i + 1]);
		}

		static void Wash()
		{
			// Four nozzle swipes over the face, each after a 0.6-second pause. This wash is what
			// clears the detail layer between steps.
			foreach (float[] uv in new[] { new[] { 0.85f, 0.75f }, new[] { 0.85f, 0.5f }, new[] { 0.85f, 0.36f }, new[] { 0.48f, 0.8f } })
			{
				Runner.Execute("wait 0.6");
				Runner.Execute("swipe Nozzle " + At(uv[0], uv[1]));
			}
			Runner.Execute("wait 1");
		}

		// The spa with art that shows: each face layer a see-through blue, the pimples red and yellow.
		static void StartWithArt()
		{
			Runner.Start("Test");
			// The art is recoloured before "scene Spa" loads it, so the faces are built from these
			// colours.
			foreach (string path in Layers.Select(c => c.GetMaskName()).Concat(new[] { "Spa/pimple_001", "Spa/pimple_002" }))
			{
				var tex = (Texture2D)Resources.Load(path, typeof(Texture));
				Color c = path == "Spa/pimple_001" ? Color.red : path == "Spa/pimple_002" ? Color.yellow : new Color(0f, 0f, 1f, 0.3f);
				tex.SetPixels(Enumerable.Repeat(c, tex.width * tex.height).ToArray());
			}
			Runner.Execute("scene Spa");
			Runner.Execute("wait 2.5");
		}

		static void Pick(int girl)
		{
			// Only x comes from the girl's head; y is fixed at 354 for all three girls.
			Runner.Execute("tap " + Runner.ScreenPoint(Girl(girl).HeadCollider.gameObject).x.ToString(CultureInfo.InvariantCulture) + " 354");
			Runner.Execute("wait 2.5");
		}

		[Fact]
		public void ThreeGirlsInTowelsWithPreparedFacesAndATapBringsOneForwardToTheColumnOnCleanser()
		{
			StartWithArt();
			for (int i = 1; i <= 3; i++)
			{
				Assert.Equal(new[] { "towel_00" + i }, Girl(i).Character.Dress.GetDressIdsByCategory("towel"));
			}
			Texture2D face = (Texture2D)Girl(1).HeadCollider.GetComponent<Renderer>().material.GetTexture("_MainTex");
			// Pimple positions are in 0..1, so multiplying by 512 gives texture pixels.
			Vector2 pimple = SpaData.Instance.m_PimplePos[0] * 512f;
			Assert.NotEqual(Color.white, face.GetPixel(10, 10));
			Assert.NotEqual(face.GetPixel(10, 10), face.GetPixel((int)pimple.x, (int)pimple.y));

			Pick(3);
			Assert.Same(Girl(3), SpaData.CharacterControl);
			Assert.Equal(0.28f, Girl(3).Character.transform.localPosition.x, 2);
			Assert.True(Girl(1).Character.transform.localPosition.x < -1f);
			Assert.True(Vector3.Distance(new Vector3(0.28f, 1.2f, 0.87f), Camera.main.transform.position) < 0.01f);
			// Choosing a girl moves her to x = 0.28, moves the others aside and slides the
			// category bar to x = -92. It selects Cleanser as the first step, with its tool
			// offered.
			Assert.Equal(-92f, Runner.Find("bg_Category").transform.localPosition.x, 1);
			Assert.Equal(SpaCategory.Cleanser, Object.FindObjectOfType<SpaCategoryControl>().m_SelectedButton.Category);
			Assert.Equal("spa_plant_cleanser", Plant);
			Assert.Null(Runner.Find("Guide_Click"));
			Assert.Contains(Debug.lines, l => l.Contains("Character_Selected_per_Scene_Entry {None=3 of character selected}"));
		}

		[Fact]
		public void EachStepClearsItsLayerWithItsToolAndTheShowerWashesOffFoamAndMask()
		{
			StartWithArt();
			Pick(2);
			// The cleanser and mask are both spread over the same set of paint points.
			float[] spots = SpaData.Instance.m_PaintPosList.SelectMany(p => new[] { p.x, p.y }).ToArray();

			Color[] face = Pixels("_MainTex"), detail = Pixels("_DetailTex1");
			DragAll("Cleanser", spots);
			Assert.True(Changed(face, "_MainTex") > 0 && Changed(detail, "_DetailTex1") > 0);
			Wash();
			Assert.Equal(0, Changed(detail, "_DetailTex1"));
			Assert.Equal("spa_plant_mask", Plant);

			face = Pixels("_MainTex");
			DragAll("Mask", spots);
			// The two cucumbers are dropped near the face and a tray appears. They are then
			// dragged lower to take them off again before the wash.
			Runner.Execute("drag Cucumber1 500 400");
			Runner.Execute("wait 1");
			Runner.Execute("drag Cucumber2 450 400");
			Runner.Execute("wait 1.5");
			Assert.NotNull(Runner.Find("spa_tray(Clone)"));
			Runner.Execute("drag Cucumber1 500 200");
			Runner.Execute("wait 1");
			Runner.Execute("drag Cucumber2 450 200");
			Runner.Execute("wait 1.5");
			Assert.True(Changed(face, "_MainTex") > 0 && Changed(detail, "_DetailTex1") > 0);
			Wash();
			Assert.Equal(0, Changed(detail, "_DetailTex1"));
			Assert.Equal("spa_plant_pimple", Plant);

			face = Pixels("_MainTex");
			float[] pimples = SpaData.Instance.m_PimplePos.SelectMany(p => new[] { p.x, p.y }).ToArray();
			// The pimple tool and then the swab are dragged over each pimple position. The step
			// ends only after both.
			DragAll("Pimple", pimples);
			DragAll("Swab", pimples);
			Runner.Execute("wait 1");
			Assert.True(Changed(face, "_MainTex") > 0);
			Assert.Equal("spa_plant_nosestrip", Plant);

			face = Pixels("_MainTex");
			Drag("Nosestrip", 0.5f, 0.5f);
			Runner.Execute("wait 0.7");
			// Part way through the first nosestrip hold, the progress fill is between 0.1 and 0.9.
			// A second drag after the wait takes the strip off and removes the tray.
			Assert.InRange(Runner.Find("m_ProcessImage").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.1f, 0.9f);
			Runner.Execute("wait 1.5");
			Drag("Nosestrip", 0.5f, 0.5f);
			Runner.Execute("wait 2");
			Assert.True(Changed(face, "_MainTex") > 0);
			Assert.Null(Runner.Find("spa_tray(Clone)"));
			Assert.Equal("spa_plant_steam", Plant);

			face = Pixels("_MainTex");
			Drag("Steam", 0.5f, 0.5f, 2.7f);
			Runner.Execute("wait 1");
			Assert.True(Changed(face, "_MainTex") > 0);
			Assert.Equal("spa_plant_pouch", Plant);

			face = Pixels("_MainTex");
			DragAll("Pouch", SpaData.Instance.m_PouchData.m_PosData.SelectMany(p => new[] { p.x, p.y }).ToArray());
			Runner.Execute("wait 1");
			Assert.True(Changed(face, "_MainTex") > 0);
			Assert.Equal("spa_plant_concealer", Plant);

			face = Pixels("_MainTex");
			DragAll("Concealer", SpaData.Instance.m_ConcealerData.m_PosData.SelectMany(p => new[] { p.x, p.y }).ToArray());
			Runner.Execute("wait 1");
			Assert.True(Changed(face, "_MainTex") > 0);
			Assert.Equal("spa_plant_perfume", Plant);

			Runner.Execute("drag Perfume " + At(0.5f, 0.5f) + " 2.7");
			Assert.False(Runner.Find("m_Perfume").GetComponent<ParticleSystem>().isPlaying);
			// The perfume particles have stopped when the runner returns, and the face plays the
			// face_perfume state. After 1.5 seconds no tool is left.
			Assert.Equal("face_perfume", SpaData.CharacterControl.spaAnimtion.animator.CurrentState);
			Runner.Execute("wait 1.5");
			Assert.Equal("none", Plant);
		}

		[Fact]
		public void WhenAllEightStepsAreDoneOnOneGirlNextShowsInTheLineUpAndRecordsTheSpaDone()
		{
			Runner.Start("Spa");
			Runner.Execute("wait 2.5");
			Pick(1);
			foreach (SpaCategory step in SpaData.GetCategory())
			{
				Assert.False(SpaData.Instance.isOneFinished);
				// Signalling each step in turn finishes them. isOneFinished stays false until the
				// last of them has been signalled.
				TallenorRoot.GetInstance<SpaNextSignal>().Dispatch(step);
				Runner.Execute("wait 0.6");
			}
			Assert.True(SpaData.Instance.isOneFinished);
			// Once every step is done, Next sits at x = 72. Back to the line-up moves it to -68,
			// and clicking it marks the spa scene complete.
			Assert.Equal(72f, Runner.Find("Next").transform.localPosition.x, 1);
			Runner.Execute("click Back");
			Runner.Execute("wait 2.5");
			Assert.Equal(-68f, Runner.Find("Next").transform.localPosition.x, 1);
			Runner.Execute("click Next");
			Assert.True(TallenorRoot.GetInstance<Game.GameGlobalData>().GetCompleteScene(Game.SceneStatusType.SPA));
		}

		[Fact]
		public void DragTurnsHerReturnGoesBackAskingForAnInterstitialOnceAndTheSceneEndClearsTheFaces()
		{
			Runner.Start("Spa");
			Runner.Execute("wait 2.5");
			Pick(2);
			Transform tallenor = Girl(2).Character.transform;
			// A 200-pixel swipe to the right turns her by 40 to 60 degrees. DeltaAngle maps the
			// 0..360 Euler angle into -180..180, so 310 reads as -50.
			Runner.Execute("swipe 300 200 500 200");
			Assert.InRange(Mathf.DeltaAngle(0f, tallenor.localEulerAngles.y), -60f, -40f);
			Runner.Execute("click Back");
			Runner.Execute("wait 2.5");
			// Back resets her turn to 0, returns the camera to the line-up and shows Home at x =
			// 68, with no ad query yet.
			Assert.True(Vector3.Distance(new Vector3(0.28f, 1.29f, 1.53f), Camera.main.transform.position) < 0.01f);
			Assert.Equal(-0.13f, Girl(1).Character.transform.localPosition.x, 2);
			Assert.Equal(0f, Mathf.DeltaAngle(0f, tallenor.localEulerAngles.y), 1);
			Assert.Equal(68f, Runner.Find("Home").transform.localPosition.x, 1);
			Assert.DoesNotContain(Debug.lines, l => l.Contains("Ads: ready?"));
			Pick(1);
			Runner.Execute("click Back");
			Runner.Execute("wait 2.5");
			Pick(2);
			Runner.Execute("click Back");
			Runner.Execute("wait 2.5");
			// After more girls have been chosen and returned, readiness has been asked exactly
			// once. The answer is False, so no interstitial is shown.
			Assert.Single(Debug.lines, l => l.Contains("Ads: ready? False"));
			Assert.DoesNotContain(Debug.lines, l => l.Contains("Ads: show interstitial"));

			Material face = Girl(2).HeadCollider.GetComponent<Renderer>().material;
			Assert.NotNull(face.GetTexture("_DetailTex1"));
			Assert.False(Input.multiTouchEnabled);
			Runner.Execute("click Home");
			Runner.Execute("wait 3");
			Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			// Leaving for the map clears both face textures, turns multi-touch back on, and
			// reactivates the role control.
			Assert.Null(face.GetTexture("_MainTex"));
			Assert.Null(face.GetTexture("_DetailTex1"));
			Assert.True(Input.multiTouchEnabled);
			Assert.True(TallenorRoot.GetInstance<TallenorRoleControl>().gameObject.activeSelf);
		}
	}
}
