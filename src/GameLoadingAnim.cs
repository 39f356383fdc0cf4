/*
 * A loading-screen transition built from two background panels, two decoration pieces and a logo.
 * Awake parks everything off screen. The in-transition slides the panels to the centre, drops the
 * logo to m_LogoTargetY and shows the loading indicator once the right decoration lands; the
 * out-transition reverses this. The waits in each coroutine let the caller resume only after the
 * tweens have run.
 */
using System.Collections;
using UnityEngine;
using ZenmeNia;

public class GameLoadingAnim : ZenmeNia.TallenorSceneTransitionBase
{

	[SerializeField] private Transform m_LeftBgTrans;
	[SerializeField] private Transform m_RightBgTrans;
	[SerializeField] private Transform m_LeftDecTrans;
	[SerializeField] private Transform m_RightDecTrans;
	[SerializeField] private Transform m_Logo;
	[SerializeField] private GameObject m_Loading;
	[SerializeField] private float m_LogoTargetY;

	private void Awake()
	{
		m_LeftBgTrans.SetLocal_X(-700);
		m_LeftDecTrans.SetLocal_X(-700);
		m_RightBgTrans.SetLocal_X(700);
		m_RightDecTrans.SetLocal_X(700);
		m_Logo.SetLocal_Y(800);

		m_Loading.SetActive(false);
	}

	public override IEnumerator TransitionInAsync()
	{
		yield return new WaitForEndOfFrame();
		m_LeftBgTrans.SetLocal_X(-700);
		// The decorations restart at ±532 rather than the ±700 set in Awake. They travel 697 units
		// to ±165, while the panels travel 700 units to 0.
		m_LeftDecTrans.SetLocal_X(-532);
		m_RightBgTrans.SetLocal_X(700);
		m_RightDecTrans.SetLocal_X(532);

		LeanTween.moveLocalX(m_LeftBgTrans.gameObject, 0, 0.65f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(m_LeftDecTrans.gameObject, 165, 0.65f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(m_RightBgTrans.gameObject, 0, 0.65f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(m_RightDecTrans.gameObject, -165, 0.65f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
		{
			m_Loading.gameObject.SetActive(true);
		});
		// The logo starts 0.3 s into the 0.65 s panel slide, so the coroutine ends after 1.1 s,
		// well after the panels finish.
		yield return new WaitForSeconds(0.3f);

		LeanTween.moveLocalY(m_Logo.gameObject, m_LogoTargetY, 0.8f).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(0.8f);
	}

	public override IEnumerator TransitionOutAsync()
	{
		m_Loading.gameObject.SetActive(false);
		LeanTween.moveLocalY(m_Logo.gameObject, 800, 0.5f).setEase(LeanTweenType.easeInBack);
		// The panels start leaving 0.3 s into the 0.5 s logo exit, for a total wait of 0.95 s.
		yield return new WaitForSeconds(0.3f);

		LeanTween.moveLocalX(m_LeftBgTrans.gameObject, -700, 0.65f).setEase(LeanTweenType.easeInQuad);
		LeanTween.moveLocalX(m_LeftDecTrans.gameObject, -532, 0.65f).setEase(LeanTweenType.easeInQuad);
		LeanTween.moveLocalX(m_RightBgTrans.gameObject, 700, 0.65f).setEase(LeanTweenType.easeInQuad);
		LeanTween.moveLocalX(m_RightDecTrans.gameObject, 532, 0.65f).setEase(LeanTweenType.easeInQuad);
		yield return new WaitForSeconds(0.65f);
	}
}
