/*
 * Shows the three contest ranks at once, then counts the three scores up from zero together over
 * one second. ShowScore is a coroutine and must be run with StartCoroutine. It reads everything
 * from the injected GameContestData.
 */
using System.Collections;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The places of the show, for the player's three and the two rival sets, with their scores
	/// counting up.
	/// </summary>
	public class GameContestRankView : GameView
	{
		private const float RaiseTime = 1f;

		[SerializeField]
		private Text m_Rank;
		[SerializeField]
		private Text m_Score;
		[SerializeField]
		private Text m_LeftRank;
		[SerializeField]
		private Text m_LeftScore;
		[SerializeField]
		private Text m_RightRank;
		[SerializeField]
		private Text m_RightScore;

		[Inject]
		public GameContestData ContestData { get; set; }

		public IEnumerator ShowScore()
		{
			m_Rank.text = ContestData.CharacterResultRank.ToString();
			m_LeftRank.text = ContestData.LeftCharacterResultRank.ToString();
			m_RightRank.text = ContestData.RightCharacterResultRank.ToString();
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Score_Raising);
			// Calls ShowScores every frame with a part that rises from 0 to 1.
			LeanTween.value(gameObject, 0f, 1f, RaiseTime).setOnUpdate(ShowScores);
			yield return new WaitForSeconds(RaiseTime);
			// Sets the exact final scores, in case the last tween frame stopped short of 1.
			ShowScores(1f);
		}

		private void ShowScores(float part)
		{
			// The cast truncates: a score of 250 shows 125 at part 0.5 and 249 at part 0.999.
			m_Score.text = ((int)(ContestData.CharacterScore * part)).ToString();
			m_LeftScore.text = ((int)(ContestData.LeftCharacterScore * part)).ToString();
			m_RightScore.text = ((int)(ContestData.RightCharacterScore * part)).ToString();
		}
	}
}
