/*
 * Checks the small standalone components one at a time by stepping the engine's frame loop:
 * particle cleanup, sprite animation, light hue, laser offset, pointer event forwarding and
 * override controller dumps. EngineLoop is shared static state that each test resets in the
 * constructor. The assembly-wide CollectionBehavior attribute turns off parallel test runs, so
 * tests in every class run one after another over that shared loop and runner.
 */
using System.Collections.Generic;
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class SmallComponentsTests
	{
		public SmallComponentsTests() { EngineLoop.Reset(); }

		[Fact]
		public void ParticleAutoDestoryRemovesItsObjectOnceTheParticlesHaveDied()
		{
			var go = new GameObject("Spark", typeof(ParticleSystem));
			go.AddComponent<ParticleAutoDestory>();
			// After 0.5 seconds the particles are still alive and the object remains. After a
			// further 0.6 seconds they have died and the object is gone.
			EngineLoop.Run(0.5f);
			Assert.True(go != null);
			EngineLoop.Run(0.6f);
			Assert.True(go == null);

			var bare = new GameObject("NoParticles");
			bare.AddComponent<ParticleAutoDestory>();
			// An object without a ParticleSystem is never removed, even after 2 seconds.
			EngineLoop.Run(2f);
			Assert.True(bare != null);
		}

		[Fact]
		public void SpriteAnimationShowsEachSpriteForATenthOfASecondAndStartsOver()
		{
			var go = new GameObject("Anim", typeof(Image));
			var anim = go.AddComponent<SpriteAnimation>();
			anim.m_Sprites = new[] { "a", "b", "c" }.Select(n => Resources.Load<Sprite>(n)).ToArray();
			var seen = new List<string>();
			for (int i = 0; i < 24; i++)
			{
				EngineLoop.Frame();
				seen.Add(go.GetComponent<Image>().sprite.name);
			}
			var runs = new List<string>();
			foreach (string s in seen)
			{
				// Consecutive equal sprite names are merged into runs, so the order of sprites can
				// be checked apart from how many frames each one lasts.
				if (runs.Count == 0 || runs[runs.Count - 1] != s) runs.Add(s);
			}
			Assert.Equal(new[] { "a", "b", "c", "a", "b", "c", "a" }, runs.Take(7));
			// The counts fit three frames per sprite: 24 frames give a b c a b c a b, and "a"
			// appears in 9 frames.
			Assert.Equal(9, seen.Count(s => s == "a"));
		}

		[Fact]
		public void GameLightControlTurnsTheConeHueEveryFrameAndWraps()
		{
			var go = new GameObject("Light", typeof(SkinnedMeshRenderer));
			go.AddComponent<GameLightControl>();
			Material material = go.GetComponent<SkinnedMeshRenderer>().material;
			EngineLoop.Frame();
			Color first = material.GetColor("_ConeColor");
			EngineLoop.Frame();
			Assert.NotEqual(first, material.GetColor("_ConeColor"));
			// By the second frame the hue is 3 of 360, with saturation 122/255 and value 229/255
			// held fixed.
			Assert.Equal(Color.HSVToRGB(3f / 360, 122f / 255, 229f / 255), material.GetColor("_ConeColor"));
			for (int i = 0; i < 357; i++) EngineLoop.Frame();
			// After 359 frames in all, the hue has wrapped round to 1 of 360.
			Assert.Equal(Color.HSVToRGB(1f / 360, 122f / 255, 229f / 255), material.GetColor("_ConeColor"));
		}

		[Fact]
		public void GameLaserAnimationSlidesTheConeOffsetFromZeroToOneEachSecond()
		{
			var go = new GameObject("Laser", typeof(MeshRenderer));
			go.AddComponent<GameLaserAnimation>();
			EngineLoop.Run(0.5f);
			Material material = go.GetComponent<MeshRenderer>().material;
			float half = material.GetTextureOffset("_ConeFalloff").x;
			// Half a second moves the offset to about 0.5. A further 0.6 seconds passes 1 and
			// wraps it back to between 0 and 0.2.
			Assert.InRange(half, 0.4f, 0.6f);
			EngineLoop.Run(0.6f);
			Assert.InRange(material.GetTextureOffset("_ConeFalloff").x, 0f, 0.2f);
		}

		[Fact]
		public void EventTriggerListenerHandsPointerEventsToItsDelegates()
		{
			var go = new GameObject("Button");
			var calls = new List<string>();
			EventTriggerListener listener = EventTriggerListener.Get(go);
			// Get returns the listener already on the object rather than adding a second one.
			Assert.Same(listener, EventTriggerListener.Get(go));
			listener.onDown = g => calls.Add("down " + g.name);
			listener.onUp = g => calls.Add("up " + g.name);
			listener.onClick = g => calls.Add("click " + g.name);
			listener.onDrag = d => calls.Add("drag " + d.position);
			var data = new PointerEventData(null) { position = new Vector2(3, 4) };
			ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
			ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
			ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
			// Each pointer event reaches its own delegate in the order it was raised. Drag
			// receives the event data, so it logs the position as formatted by Vector2.
			Assert.Equal(new[] { "down Button", "drag (3.0, 4.0)", "up Button", "click Button" }, calls);
		}

		[Fact]
		public void OverrideControllerDumpListsEveryPairAndActivePairsSkipTheUnchanged()
		{
			var run = new AnimationClip { name = "Run" };
			var jump = new AnimationClip { name = "Jump" };
			var dance = new AnimationClip { name = "Dance" };
			var controller = new AnimatorOverrideController();
			controller.clips = new[]
			{
				new AnimationClipPair { originalClip = run, overrideClip = null },
				new AnimationClipPair { originalClip = jump, overrideClip = jump },
				new AnimationClipPair { originalClip = jump, overrideClip = dance },
			};
			// The dump writes each pair as "original => override" on its own line, and prints null
			// for a missing override.
			Assert.Equal("Run => null\nJump => Jump\nJump => Dance\n", controller.GetDump());
			// Active pairs leave out both the pair with no override and the Jump pair that
			// overrides a clip with itself.
			Assert.Equal(new[] { "Dance" }, controller.GetActivePairs().Select(p => p.overrideClip.name));
			Assert.Equal("", new AnimatorOverrideController().GetDump());
		}
	}
}
