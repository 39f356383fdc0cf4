/*
 * Covers the start of the game on the test scene: the loading transition, the test popup and its
 * closed signal, the invitation popup, sound playback and the touch gate on buttons.
 * TallenorMainController.Instance.TouchEnable is the shared switch behind several of these tests.
 * It is off while the loading transition plays, and buttons do nothing until it is back on.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Kit;
using ZenmeNia;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheGameStartsOnTheTestSceneBehindTheLoadingTransition()
		{
			Runner.Start("Test");
			Assert.NotNull(Runner.Find("GameTestSceneManage").GetComponent<GameTestSceneManage>());
			Transform loading = Runner.Find("GameLoading").transform;
			Transform leftBg = loading.Find("m_LeftBgTrans");
			Assert.False(TallenorMainController.Instance.TouchEnable);
			Runner.Execute("wait 0.8");
			// At 0.8 seconds the left panel covers the screen and the loading indicator shows. By
			// 1.4 seconds the indicator is hidden. By 2.4 seconds the panel has slid off past
			// -600, the loading object is destroyed and touch is enabled again.
			Assert.Equal(0f, leftBg.localPosition.x, 1);
			Assert.True(loading.Find("m_Loading").gameObject.activeSelf);
			Runner.Execute("wait 0.6");
			Assert.False(loading.Find("m_Loading").gameObject.activeSelf);
			Runner.Execute("wait 1");
			Assert.True(leftBg.localPosition.x < -600f);
			Assert.Null(Runner.Find("GameLoading"));
			Assert.True(TallenorMainController.Instance.TouchEnable);
		}

		[Fact]
		public void TestPopupButtonOpensThePopupAndClosingItSendsItsKey()
		{
			Runner.Start("Test");
			Runner.Execute("wait 3");
			var closed = new List<string>();
			TallenorRoot.GetInstance<TallenorPopupClosedSignal>().AddListener(closed.Add);
			Runner.Execute("click TestPopup");
			Assert.NotNull(Runner.Find("Panel_TestPop"));
			Runner.Execute("click Close");
			Assert.Null(Runner.Find("Panel_TestPop"));
			// Closing with the Close button sends the popup's key, "TestPop", through the closed
			// signal. Closing with back sends it as well, which gives two keys in all.
			Assert.Equal(new[] { "TestPop" }, closed);

			Runner.Execute("click TestPopup");
			Runner.Execute("back");
			Assert.Null(Runner.Find("Panel_TestPop"));
			Assert.Equal(2, closed.Count);
		}

		[Fact]
		public void InvitationShowsATitleAndEnterClosesItAndSetsTheFlag()
		{
			Runner.Start("Test");
			Runner.Execute("wait 3");
			Runner.Execute("popup Panel_Invitation");
			string title = Runner.Find("Panel_Invitation").GetComponentInChildren<Text>().text;
			Assert.Contains(title, new[] { "Teen World Magazine", "Fashionista news", "Hot or Not blog" });
			// The flag starts false and is set only by the enter button, which also closes the
			// popup.
			Assert.False(InvitationPopup.needEnterInivitation);
			Runner.Execute("click EnterInvitation");
			Assert.Null(Runner.Find("Panel_Invitation"));
			Assert.True(InvitationPopup.needEnterInivitation);
		}

		[Fact]
		public void PlaySoundPlaysTheClipThatTheAudioDataRegisters()
		{
			Runner.Start("Test");
			TallenorAudio.PlaySound(TallenorAudioID.Box_Open);
			TallenorAudio.PlaySound(TallenorAudioID.Spa_Steam, true);
			Assert.True(Logged("Audio: play sound_effect/box_open"));
			// A looping sound is marked "(loop)" in the audio log.
			Assert.True(Logged("Audio: play sound_effect/7.08 (loop)"));
		}

		[Fact]
		public void ButtonsIgnoreClicksWhileTouchIsOff()
		{
			Runner.Start("Test");
			Runner.Execute("click TestPopup");
			// The click here comes before the loading transition has finished, while touch is
			// still off, so no popup opens.
			Assert.Null(Runner.Find("Panel_TestPop"));
			Runner.Execute("wait 3");
			TallenorMainController.Instance.TouchEnable = false;
			Runner.Execute("click TestPopup");
			Assert.Null(Runner.Find("Panel_TestPop"));
			TallenorMainController.Instance.TouchEnable = true;
			Runner.Execute("click TestPopup");
			Assert.NotNull(Runner.Find("Panel_TestPop"));
		}
	}
}
