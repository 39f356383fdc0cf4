using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class EngineRulesTests
	{
		static BoxCollider Box(string name, Vector3 position, Vector3 scale)
		{
			var go = new GameObject(name);
			go.transform.position = position;
			go.transform.localScale = scale;
			return go.AddComponent<BoxCollider>();
		}

		[Fact]
		public void RaycastHitsTheNearestEnabledColliderOfAnActiveObjectAndWhereItFallsOnTheFace()
		{
			EngineLoop.Reset();
			BoxCollider far = Box("Far", new Vector3(0f, 0f, 10f), Vector3.one * 4f);
			Box("Near", new Vector3(0f, 0f, 5f), new Vector3(4f, 2f, 1f)).gameObject.layer = LayerMask.NameToLayer("Background");
			Box("Off", new Vector3(0f, 0f, 2f), Vector3.one * 4f).enabled = false;
			Box("Hidden", new Vector3(0f, 0f, 3f), Vector3.one * 4f).gameObject.SetActive(false);
			var ray = new Ray(new Vector3(1f, 0.5f, 0f), Vector3.forward);
			RaycastHit hit;
			Assert.True(Physics.Raycast(ray, out hit));
			Assert.Equal("Near", hit.collider.name);
			Assert.Equal(4.5f, hit.distance, 3);
			Assert.Equal(new Vector3(1f, 0.5f, 4.5f), hit.point);
			Assert.Equal(new Vector2(0.75f, 0.75f), hit.textureCoord);
			Assert.True(Physics.Raycast(ray, out hit, 100f, ~LayerMask.GetMask("Background")));
			Assert.Equal("Far", hit.transform.name);
			Assert.False(far.Raycast(ray, out hit, 5f));
		}

		[Fact]
		public void TheRecognizerTurnsThePlayersTouchesIntoTapDragAndPinch()
		{
			Runner.Start("Test");
			var gestures = new GameObject("Gestures").AddComponent<FingerGestures>();
			var seen = new List<string>();
			float pinched = 0f;
			gestures.OnFingerDown += e => seen.Add("down");
			gestures.OnTap += g => seen.Add("tap " + g.Position);
			gestures.OnDrag += g => seen.Add("drag " + g.Phase);
			gestures.OnPinch += g => { seen.Add("pinch " + g.Phase); pinched += g.Delta; };
			Runner.Execute("tap 100 100");
			Assert.Equal(new[] { "down", "tap (100.0, 100.0)" }, seen);
			seen.Clear();
			float moved = 0f;
			gestures.OnDrag += g => moved += g.DeltaMove.x;
			Runner.Execute("swipe 100 100 300 100");
			Assert.Equal(new[] { "down", "drag Started" }.Concat(Enumerable.Repeat("drag Updated", 9)).Concat(new[] { "drag Ended" }), seen);
			Assert.Equal(200f, moved, 3);
			seen.Clear();
			Runner.Execute("pinch 100");
			Assert.Equal(new[] { "down", "down", "pinch Started" }.Concat(Enumerable.Repeat("pinch Updated", 9)).Concat(new[] { "pinch Ended" }), seen);
			Assert.Equal(100f, pinched, 3);
		}

		[Fact]
		public void PlaceholdersCarryBlankAnimatorsButNoCollidersOrGraphicsAndThePlayedStateRunsByTime()
		{
			EngineLoop.Reset();
			var role = (GameObject)Object.Instantiate(Resources.Load<GameObject>("prefabs/Role"));
			Assert.Null(role.GetComponent<Collider>());
			Assert.Null(role.GetComponentInChildren<Image>());
			Animator animator = role.GetComponent<Animator>();
			animator.Play("com_walk");
			role.transform.Find("Effect").GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
			EngineLoop.Run(0.5f);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("com_walk"));
			Assert.Equal(0.5f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 1);
			string dump = Runner.Dump();
			Assert.Contains("Animator controller=none state=com_walk", dump);
			Assert.Contains("Animation clip=Dance_UI_Cool_Effect playing", dump);
		}
	}
}
