/*
 * Star progress bar for the vote. Init resets every star and the end star to their normal sprites,
 * cancels the end star's pulse and starts Show, which parks the bar at local y -300 and moves it
 * to 50 after 2 s. ShowStar is 1-based: with three stars, ShowStar(3) lights m_Stars[2]. As the
 * last index it also switches the end star to its selected sprite and pulses it between 1.2 and
 * 1.4 scale until Init cancels it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using strange.extensions.context.api;
using TabTale;
using ZenmeNia;

public class GameVoteStatusBar : GameView {

	[SerializeField] Image[] m_Stars;
	[SerializeField] Image m_StarEnd;
	[SerializeField] Sprite m_StarNormalSpr;
	[SerializeField] Sprite m_StarSelectSpr;
	[SerializeField] Sprite m_StarEndNormalSpr;
	[SerializeField] Sprite m_StarEndSelectSpr;

	protected override void Start ()
	{
		base.Start ();
		Init ();
	}

	public void ShowStar(int index)
	{
		// An index of 0 or above m_Stars.Length throws IndexOutOfRangeException.
		Image starImage = m_Stars [index - 1];

		if (index == m_Stars.Length) {
			m_StarEnd.sprite = m_StarEndSelectSpr;
			m_StarEnd.transform.localScale = Vector3.one * 1.2f;
			LeanTween.scale (m_StarEnd.gameObject, Vector3.one * 1.4f, 0.4f).setLoopPingPong ();
		}
		starImage.transform.localScale = Vector3.one;
		starImage.sprite = m_StarSelectSpr;
		GameObject go = TallenorLoad.Instantiate ("Contest_Bar_effect", starImage.transform, TallenorLoad.TransStayOption.Non);
		go.transform.position = starImage.transform.position;

		TallenorAudio.PlaySound (Game.TallenorAudioID.Contest_Lighting_Up_Stars,false);
	}

	public void Init()
	{
		for (int i = 0; i < m_Stars.Length; i++) {
			m_Stars [i].sprite = m_StarNormalSpr;
		}
		m_StarEnd.sprite = m_StarEndNormalSpr;
		LeanTween.cancel (m_StarEnd.gameObject);
		m_StarEnd.transform.localScale = Vector3.one;
		StartCoroutine (Show ());
	}

	IEnumerator Show()
	{
		CCPosition.SetLocal_Y (transform, -300f);
		yield return new WaitForSeconds (2f);
		CCAction.MoveLocalY (gameObject, 50f, 0.5f, LeanTweenType.linear);
	}
}
