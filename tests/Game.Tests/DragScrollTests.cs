/*
 * Tests how drag-aware buttons tell a tap from a drag in the "Test" scene. The first test builds a
 * list on the canvas: a ScrollRect whose content is a grid with a GridLayoutGroup, plus
 * TallenorScrollControl. It then checks a TallenorScrollDragButton inside that list. The second
 * test checks that a GameContestResultFlowerButton follows the pointer. In both tests
 * SceneFile.Fill runs after the components are added and before any command reaches the buttons.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
	public class DragScrollTests
	{
		/// <summary>
		/// Parents the new object under the given transform, or under the scene's Canvas when none
		/// is given, so every built piece sits in the UI.
		/// </summary>
		static GameObject OnCanvas(string name, Transform parent = null)
		{
			return SceneFile.NewObject(name, parent ?? Runner.Find("Canvas").transform, true);
		}

		[Fact]
		public void OnAVerticalListATapClicksASidewaysDragTakesTheItemOutAndBackAndAnUpwardDragScrolls()
		{
			Runner.Start("Test");
			Runner.Execute("wait 3");
			GameObject list = OnCanvas("List");
			Transform grid = OnCanvas("m_GridGroup", list.transform).transform;
			grid.gameObject.AddComponent<GridLayoutGroup>();
			list.AddComponent<ScrollRect>().content = (RectTransform)grid;
			list.AddComponent<TallenorScrollControl>();
			SceneFile.Fill(list);
			var item = OnCanvas("Item", grid).AddComponent<TallenorScrollDragButton>();
			// Every click goes through the global click signal, so this list gathers each button
			// that fired, in order; the tap must add exactly one entry.
			var clicked = new List<TallenorUINormalButton>();
			TallenorRoot.GetInstance<TallenorUIButtonClickSignal>().AddListener(clicked.Add);
			Runner.Execute("wait 0.1");

			Runner.Execute("click Item");
			Assert.Equal(new TallenorUINormalButton[] { item }, clicked);

			// Dragging to 812 384 is mostly sideways, so the move is classed Horizontal. A screen
			// x past 712 shows the item itself followed the pointer.
			Runner.Execute("drag Item 812 384");
			Assert.Equal(DragMoveType.Horizontal, item.CurMoveType);
			Assert.True(Runner.ScreenPoint(item.gameObject).x > 712f);
			// After the slide-back time the item must be a child of the grid again at its local
			// origin, and the grid must not have scrolled.
			Runner.Execute("wait 0.3");
			Assert.Equal(grid, item.transform.parent);
			Assert.Equal(Vector3.zero, item.transform.localPosition);
			Assert.Equal(0f, grid.localPosition.y);

			// A mostly upward drag is classed Vertical: the grid scrolls more than 150 while the
			// item stays put, and neither drag counts as a click.
			Runner.Execute("drag Item 512 584");
			Assert.Equal(DragMoveType.Vertical, item.CurMoveType);
			Assert.True(grid.localPosition.y > 150f);
			Assert.Equal(Vector3.zero, item.transform.localPosition);
			Assert.Single(clicked);
		}

		[Fact]
		public void ADragButtonFollowsThePointerAndSlidesBackButNotWhileTouchIsOff()
		{
			Runner.Start("Test");
			Runner.Execute("wait 3");
			GameObject flower = OnCanvas("Flower");
			flower.AddComponent<GameContestResultFlowerButton>();
			SceneFile.Fill(flower);
			Runner.Execute("wait 0.1");

			Runner.Execute("drag Flower 712 484");
			Assert.True(flower.transform.localPosition.x > 150f && flower.transform.localPosition.y > 75f);
			Runner.Execute("wait 0.3");
			Assert.Equal(Vector3.zero, flower.transform.localPosition);

			// With TouchEnable off on the main controller, the same drag must leave the flower at
			// its origin.
			TallenorMainController.Instance.TouchEnable = false;
			Runner.Execute("drag Flower 712 484");
			Assert.Equal(Vector3.zero, flower.transform.localPosition);
		}
	}
}
