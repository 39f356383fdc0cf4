/*
 * Exercises the painting kits and the showerhead directly on engine objects, without loading a
 * scene. EngineLoop.Reset in the constructor gives each test an empty frame loop, so the frames
 * and objects of one test do not reach the next. Filled builds a 4 by 4 texture of one colour to
 * use as a pattern or base. Canvas reads back the texture that a kit has written into a material
 * property.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
	public class PaintTests
	{
		public PaintTests() { EngineLoop.Reset(); }

		static Texture2D Filled(Color c)
		{
			var t = new Texture2D(4, 4);
			t.SetPixels(Enumerable.Repeat(c, 16).ToArray());
			return t;
		}

		/// <summary>
		/// The cast assumes the property holds a Texture2D.
		/// </summary>
		static Texture2D Canvas(Material mat, string prop) { return (Texture2D)mat.GetTexture(prop); }

		[Fact]
		public void PaintStampsThePatternUnderTheBrushOnlyAndAStrokeJoinsItsPointsUntilPaintEnd()
		{
			var mat = new Material();
			mat.SetTexture("_MainTex", Filled(Color.white));
			var kit = new TallenorPaintKit(mat, "_MainTex");
			kit.CurrentBrush = new TallenorMakeupBrush(Texture2D.whiteTexture);
			kit.CurrentBrush.Size = new Vector2(10, 10);
			kit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);
			// With a white brush and a white mask, the red pattern is stamped at full strength
			// wherever the brush lands.
			kit.CurrentPattern = new TallenorMakeupPattern(Filled(Color.red), TallenorMakeupPattern.FillMode.CanvasArea);

			// UV (0.25, 0.5) lands on pixel (128, 256), so these asserts treat the canvas as 512
			// pixels across. The 10 by 10 brush changes exactly 100 pixels.
			kit.Paint(new Vector2(0.25f, 0.5f));
			Texture2D canvas = Canvas(mat, "_MainTex");
			Assert.Equal(100, canvas.GetPixels().Count(p => p != Color.white));
			Assert.Equal(Color.red, canvas.GetPixel(128, 256));

			// The second point (0.75, 0.5) maps to x = 384. Pixel (256, 256), which lies between
			// the two points, turns red, so points within a stroke are joined.
			kit.Paint(new Vector2(0.75f, 0.5f));
			Assert.Equal(Color.red, canvas.GetPixel(256, 256));
			kit.PaintEnd();
			// After PaintEnd, (0.75, 0.9) starts a new stroke at (384, 460). Pixel (384, 350),
			// which lies between the old and new points, stays white.
			kit.Paint(new Vector2(0.75f, 0.9f));
			Assert.Equal(Color.red, canvas.GetPixel(384, 460));
			Assert.Equal(Color.white, canvas.GetPixel(384, 350));
		}

		[Fact]
		public void EraseAndResetsTakeOffOnlyTheirLayersPaintAndResetTextureStartsOverFromABase()
		{
			var clear = new Color(1f, 1f, 1f, 0f);
			var mat = new Material();
			var kit = new TallenorMakeupPaintKit(mat, "_DetailTex1", 64, 64, clear);
			kit.CurrentBrush = new TallenorMakeupBrush(Texture2D.whiteTexture);
			// A size of 200 covers the whole 64 by 64 canvas, so layer 1 becomes solid blue. Layer
			// 2 then gets an 8-pixel red dot at (32, 32).
			kit.CurrentBrush.SetSize(200);
			kit.SetCurrentCanvasLayer(1);
			kit.CurrentPattern = new TallenorMakeupPattern(Filled(Color.blue), TallenorMakeupPattern.FillMode.CanvasArea);
			kit.Paint(new Vector2(0.5f, 0.5f));
			kit.PaintEnd();
			kit.SetCurrentCanvasLayer(2);
			kit.CurrentBrush.SetSize(8);
			kit.CurrentPattern = new TallenorMakeupPattern(Filled(Color.red), TallenorMakeupPattern.FillMode.BrushArea);
			kit.Paint(new Vector2(0.5f, 0.5f));
			kit.PaintEnd();
			Texture2D canvas = Canvas(mat, "_DetailTex1");
			Assert.Equal(Color.red, canvas.GetPixel(32, 32));
			Assert.Equal(Color.blue, canvas.GetPixel(2, 2));

			kit.IsEraseMode = true;
			// Erasing on layer 2 removes only its red dot, and layer 1's blue shows through at the
			// centre.
			kit.Paint(new Vector2(0.5f, 0.5f));
			Assert.Equal(Color.blue, canvas.GetPixel(32, 32));
			kit.SetCurrentCanvasLayer(1);
			// Resetting layer 1 after layer 2 was erased leaves every pixel at the clear colour.
			kit.ResetCurrentLayer();
			Assert.True(canvas.GetPixels().All(p => p == clear));

			kit.IsEraseMode = false;
			kit.Paint(new Vector2(0.5f, 0.5f));
			kit.Reset();
			Assert.True(canvas.GetPixels().All(p => p == clear));

			var nail = new Material();
			// ResetTexture writes the kit's canvas into the new material from the given base, so
			// every pixel is green.
			kit.ResetTexture(nail, Filled(Color.green));
			Assert.True(Canvas(nail, "_DetailTex1").GetPixels().All(p => p == Color.green));
		}

		[Fact]
		public void ARunningShowerheadReportsWhereItsWaterMeetsACollider()
		{
			var face = new GameObject("Face", typeof(BoxCollider));
			// A default 1-unit BoxCollider centred at z = 2 has its near face at z = 1.5, which is
			// where the water's hit is reported.
			face.transform.position = new Vector3(0f, 0f, 2f);
			var head = new GameObject("Shower").AddComponent<TallenorMakeupShowerhead>();
			var hits = new List<Bounds>();
			head.OnShowerCollision = hits.Add;

			// While the shower is off, a frame reports nothing.
			EngineLoop.Frame();
			Assert.Empty(hits);
			head.ShowerStart();
			EngineLoop.Frame();
			Assert.Equal(1.5f, Assert.Single(hits).center.z, 3);
			head.ShowerEnd();
			EngineLoop.Frame();
			// After ShowerEnd, a further frame adds no hit, so the count stays at one.
			Assert.Single(hits);
		}
	}
}
