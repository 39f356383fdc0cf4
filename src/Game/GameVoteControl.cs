using System;
using System.Linq;
using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The voting rounds between the A and B rivals. Each round dresses both sets anew; once they
	/// have walked in, the vote buttons come with the VS sign. A vote for either side (or Next,
	/// which goes on without a vote, even while they walk in) ends the round once: it lights the
	/// round's star on the vote bar, a vote brings fans (PartyVoteAddSignal), and OnVote hears the
	/// button's name and the round.
	/// </summary>
	public class GameVoteControl : GameView
	{
		public Action<string, int> OnVote;

		[SerializeField]
		private GameVoteNextButton m_NextButton;
		[SerializeField]
		private TallenorUINormalButton m_VoteAButton;
		[SerializeField]
		private TallenorUINormalButton m_VoteBButton;
		[SerializeField]
		private GameVoteStatusBar m_StatusBar;
		[SerializeField]
		private GameVoteVS m_VS;
		[SerializeField]
		private int m_VoteFans = 20;

		private int m_Round;
		private bool m_CanVote;

		[Inject]
		public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }

		[Inject]
		public PartyVoteAddSignal voteAddSignal { get; set; }

		protected override void AddListeners()
		{
			base.AddListeners();
			uiButtonClickSignal.AddListener(OnUIButtonClick);
		}

		protected override void RemoveListeners()
		{
			uiButtonClickSignal.RemoveListener(OnUIButtonClick);
			base.RemoveListeners();
		}

		public void Init(TallenorRoleEntity[] a, TallenorRoleEntity[] b)
		{
			m_Round = 0;
			m_StatusBar.Init();
			m_VS.Init();
			ShowVoteButtons(false);
			m_NextButton.Show();
		}

		/// <summary>
		/// Each rival wears a random suit of a random dress-up wardrobe.
		/// </summary>
		public void ResetDress(TallenorRoleEntity[] a, TallenorRoleEntity[] b)
		{
			m_CanVote = true;
			foreach (TallenorRoleEntity role in a.Concat(b))
			{
				string sceneId = TallenorAssetConfigHolder.SceneIds[UnityEngine.Random.Range(0, TallenorAssetConfigHolder.SceneIds.Length)];
				role.Dress.AddDressItem(role.Dress.DressHolder.GetRandomSuitItemIds(sceneId, true), null);
			}
		}

		public void ShowVoteButton()
		{
			ShowVoteButtons(true);
			m_VS.Show();
		}

		private void ShowVoteButtons(bool show)
		{
			m_VoteAButton.gameObject.SetActive(show);
			m_VoteBButton.gameObject.SetActive(show);
		}

		private void OnUIButtonClick(TallenorUINormalButton button)
		{
			if (!m_CanVote || (button != m_NextButton && button != m_VoteAButton && button != m_VoteBButton))
			{
				return;
			}
			m_CanVote = false;
			m_Round++;
			ShowVoteButtons(false);
			m_VS.Hide();
			m_StatusBar.ShowStar(m_Round);
			if (button != m_NextButton)
			{
				voteAddSignal.Dispatch(m_VoteFans);
			}
			OnVote(button.ButtonKey, m_Round);
		}
	}
}
