/*
 * Drives one timed tap target in the dance scene. Start sends pointer-down on mButtonObj to
 * ButtonDown and shrinks the background ring to zero over DanceSceneButton.ShowTime. A tap before
 * the tween ends grades the ring's current scale, fires the camera-effect signal and shows the
 * grade popup and particles. An untapped ring reaches onButtonShowEnd and reports a miss.
 * isClicked keeps the two paths apart, and each dispatches the score signal with m_ButtonType once
 * and destroys the object one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using TabTale;
using ZenmeNia;
using Game;

/// <summary>
/// Parameterless signal dispatched once for each graded tap, before the click effects start.
/// </summary>
public class TShowCameraEffectSignal : Signal
{

}

public class DanceSceneCameraButton : GameView
{
	bool isClicked = false;


	public GameObject mScorePerfect;
	public GameObject mScoreGood;
	public GameObject mScoreCool;
	public GameObject mScoreMiss;

	private int mOnceScore = 0;

	public GameObject mButtonObj;

	public DanceButtonType m_ButtonType;

	public ParticleSystem mTralling;
	public ParticleSystem mBoom;
	/// <summary>
	/// World-space target that the trail and boom particles fly to; it stays Vector3.zero unless
	/// SetButtonPosition is called first.
	/// </summary>
	private Vector3 mScoreWorldPos;

	[Inject]
	public TShowSendScoreSignal mTShowSendScoreSignal{ get; set; }

	[Inject]
	public TShowCameraEffectSignal mTShowCameraEffectSignal{ get; set; }

	protected override void Start()
	{
		base.Start();
		EventTriggerListener.Get(mButtonObj).onDown = ButtonDown;
		// The show clip: the ring shrinks away, then the untapped button times out.
		LeanTween.scale(transform.FindChild("Image - Button - BG").gameObject, Vector3.zero, DanceSceneButton.ShowTime).setOnComplete(onButtonShowEnd);
	}

	/// <summary>
	/// Keeps the current local z and replaces only x and y; showTrailingBoom reads the score
	/// position later.
	/// </summary>
	public void SetButtonPosition(Vector2 pos,Vector3 pScoreWorldPos)
	{
		transform.localPosition = new Vector3(pos.x,pos.y,transform.localPosition.z);
		mScoreWorldPos = pScoreWorldPos;
	}

	void onButtonShowEnd()
	{
		// Timeout path: the score of 0 is sent at once, unlike the tap path, where it waits for
		// the trail.
		if (isClicked == false) 
		{
			isClicked = true;
			mOnceScore = 0;
			mTShowSendScoreSignal.Dispatch(m_ButtonType,mOnceScore);
			// Turning off raycasts stops further pointer events from reaching the button during
			// the miss animation.
			mButtonObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
			StartCoroutine(ShowMissEffect());
		}
	}

	IEnumerator ShowMissEffect()
	{
		TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Miss);
		Image[] tSprites = transform.GetComponentsInChildren<Image>();
		foreach (Image tSprite in tSprites) {
			tSprite.enabled = false;
		}
		mScoreMiss.SetActive(true);
		mScoreMiss.GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}

	void ButtonDown(GameObject pObj)
	{
		if(pObj != mButtonObj)
		{
			return;
		}

		if (isClicked == true) {
			return;
		}
		TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Plosive);
		TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Picturing);
		mButtonObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		GameObject backGround = transform.FindChild("Image - Button - BG").gameObject;

		RectTransform tBackGroundRectTransform = backGround.GetComponent<RectTransform>();
		// Grades by how far the ring has shrunk. For example, scale 0.5 falls in the band above
		// 0.3 and below 0.7 and earns CoinPerPerfect, 0.25 gives CoinPerCool, 0.1 gives
		// CoinPerGood, and 1.0 or above gives CoinPerGood. The final else is reached only for a
		// negative x scale.
		if(tBackGroundRectTransform.localScale.x >= 1.0f)
		{
			mOnceScore = GameGlobalData.CoinPerGood;
		}
		else if(tBackGroundRectTransform.localScale.x >= 0.7f)
		{
			mOnceScore = GameGlobalData.CoinPerCool;
		}
		else if (tBackGroundRectTransform.localScale.x > 0.3f) 
		{
			mOnceScore = GameGlobalData.CoinPerPerfect;
		}
		else if (tBackGroundRectTransform.localScale.x >= 0.2f) 
		{
			mOnceScore = GameGlobalData.CoinPerCool;
		}
		else if (tBackGroundRectTransform.localScale.x >= 0.0f) 
		{
			mOnceScore = GameGlobalData.CoinPerGood;
		}
		else
		{
			mOnceScore = GameGlobalData.CoinPerMiss;
		}
		mTShowCameraEffectSignal.Dispatch ();
		StartCoroutine(ShowClickEffects());
	}

	IEnumerator ShowClickEffects()
	{
		isClicked = true;
		Image[] tSprites = transform.GetComponentsInChildren<Image>();
		foreach (Image tSprite in tSprites) {
			tSprite.enabled = false;
		}

		// The popup is chosen by comparing the score to the constants in this order, so if two
		// constants share a value the earlier branch wins.
		if(mOnceScore == GameGlobalData.CoinPerPerfect)
		{
			mScorePerfect.SetActive(true);
			mScorePerfect.GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
		}
		else if(mOnceScore == GameGlobalData.CoinPerCool)
		{
			mScoreCool.SetActive(true);
			mScoreCool.GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
		}
		else if(mOnceScore == GameGlobalData.CoinPerGood)
		{
			mScoreGood.SetActive(true);
			mScoreGood.GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
		}
		else
		{
			mScoreMiss.SetActive(true);
			mScoreMiss.GetComponent<Animation>().Play("Dance_UI_Cool_Effect");
		}

		ParticleSystem[] tParticles = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem tParticle in tParticles)
		{
            // Trail and boom are left out because showTrailingBoom plays them in sequence.
            if(tParticle != mTralling && tParticle != mBoom)
            {
                tParticle.Play();
            }	
		}

		StartCoroutine(showTrailingBoom());
		// isClicked was set before the first yield, so both ButtonDown and the timeout path stayed
		// blocked until here.
		yield return new WaitForSeconds(1.0f);
		isClicked = false;
		Destroy(gameObject);
	}

	IEnumerator showTrailingBoom()
	{
		mTralling.Play();
		LeanTween.move(mTralling.gameObject,mScoreWorldPos,0.5f);
		LeanTween.move(mBoom.gameObject,mScoreWorldPos,0.5f);
		yield return new WaitForSeconds(0.5f);
		mTralling.Stop();
		mBoom.Play();
		mTShowSendScoreSignal.Dispatch(m_ButtonType,mOnceScore);
	}
}
