/*
 * Holds the layout tables and the tap-button behaviour for the note mini-game.
 * GameNoteMiniGameData picks random single and paired button positions from fixed tables, skipping
 * the previous pick. DanceSceneButton is the timed tap target that grades a tap by its shrinking
 * ring and reports through TShowSendScoreSignal. A button's score reaches the signal once: at once
 * with 0 on timeout, or 0.5 s after a graded tap.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using TabTale;
using ZenmeNia;
using Game;

public class GameNoteMiniGameData
{
	/// <summary>
	/// Five candidate local positions for a lone button and five position pairs for double buttons;
	/// all entries are distinct.
	/// </summary>
	private Vector2[] m_OneButtonData;
	private DoubleButtonData[] m_DoubleButtonData;

	private Vector2 m_CurVector;
	private DoubleButtonData m_Double;

	public GameNoteMiniGameData()
	{
		InitNoteMiniGameData ();
	}

	private void InitNoteMiniGameData()
	{
		m_OneButtonData = new Vector2[]
		{ 
			new Vector2 (177,116),
			new Vector2 (-235,104), 
			new Vector2 (171,-211), 
			new Vector2 (-246,-186), 
			new Vector2 (187,-232), 
		};

		m_DoubleButtonData = new DoubleButtonData[]
		{ 
			new DoubleButtonData(new Vector2(-246,-203),new Vector2(180,-123)),
			new DoubleButtonData(new Vector2(-243,83),new Vector2(223,135)), 
			new DoubleButtonData(new Vector2(-245,-209),new Vector2(181,-125)), 
			new DoubleButtonData(new Vector2(-206,94),new Vector2(180,135)), 
			new DoubleButtonData(new Vector2(-270,-226),new Vector2(190,-166)), 
		};
	}

	private int m_OneIndex = -1;
	/// <summary>
	/// Copies the table, drops the entry equal to the last returned position and picks at random
	/// from the rest. For example, if the last pick was (177,116), only the other four can come
	/// back. On the first call m_CurVector is (0,0), which matches no entry, so all five are
	/// candidates.
	/// </summary>
	public Vector2 GetOneButtonData()
	{
		m_OneIndex = -1;
		List<Vector2> datatList = new List<Vector2> (m_OneButtonData);
		for(int i = 0;i < datatList.Count;i++)
		{
			Vector2 data = datatList [i];
			if (data == m_CurVector) 
			{
				m_OneIndex = i;
				break;
			}
		}
		if (m_OneIndex != -1) 
		{
			datatList.RemoveAt (m_OneIndex);
		}
		// From here m_OneIndex indexes the reduced list, not m_OneButtonData.
		m_OneIndex = CCRandom.Range (0, datatList.Count);
		m_CurVector = datatList [m_OneIndex];
		return datatList [m_OneIndex];
	}

	/// <summary>
	/// m_Double is an element of the table itself, so Remove drops exactly that entry; a null value
	/// on the first call leaves all five as candidates.
	/// </summary>
	public DoubleButtonData GetDoubleButtonData ()
	{
		List<DoubleButtonData> datatList = new List<DoubleButtonData> (m_DoubleButtonData);
		if (m_Double != null) 
		{
			datatList.Remove (m_Double);
		}
		int index = CCRandom.Range (0, datatList.Count);
		m_Double = datatList [index];
		return m_Double;
	}
}

/// <summary>
/// Carries the button type and the score for one button; 0 is sent when the ring runs out untapped.
/// </summary>
public class TShowSendScoreSignal : Signal<DanceButtonType,int>
{

}

public class DanceSceneButton : GameView
{
	/// <summary>
	/// Ring shrink time in seconds, also used by DanceSceneCameraButton.
	/// </summary>
	public const float ShowTime = 1.5f;
	bool isClicked = false;


	public GameObject mScorePerfect;
	public GameObject mScoreGood;
	public GameObject mScoreCool;
	public GameObject mScoreMiss;

	private int mOnceScore = 0;

	public GameObject mButtonObj;

	public ParticleSystem mTralling;
	public ParticleSystem mBoom;

	public DanceButtonType m_ButtonType;
	private Vector3 mScoreWorldPos;

	[Inject]
	public TShowSendScoreSignal mTShowSendScoreSignal{ get; set; }

	bool InGuide = false;
	Coroutine m_GuideCoroutine;

	protected override void Start()
	{
		base.Start();
		EventTriggerListener.Get(mButtonObj).onDown = ButtonDown;
		// The show clip: the ring shrinks away, then the untapped button times out.
		LeanTween.scale(transform.FindChild("Image - Button - BG").gameObject, Vector3.zero, ShowTime).setOnComplete(onButtonShowEnd);
	}

	/// <summary>
	/// Besides placing the button, this sets the button type that both score dispatches carry, so
	/// call it before the ring can time out.
	/// </summary>
	public void SetButtonPosition(Vector2 pos,Vector3 pScoreWorldPos,DanceButtonType pButtonType)
	{
		m_ButtonType = pButtonType;
		transform.localPosition = new Vector3(pos.x,pos.y,transform.localPosition.z);
		mScoreWorldPos = pScoreWorldPos;
	}

	void onButtonShowEnd()
	{
		if (isClicked == false) 
		{
			isClicked = true;
			mOnceScore = 0;
			mTShowSendScoreSignal.Dispatch(m_ButtonType,mOnceScore);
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
		// Stops the guide wait on any pointer-down, before the object and isClicked checks.
		if (InGuide && m_GuideCoroutine != null)
		{
				StopCoroutine (m_GuideCoroutine);
		}
		if(pObj != mButtonObj)
		{
			return;
		}

		if (isClicked == true) {
			return;
		}
		TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Plosive);
		TallenorAudio.PlaySound(Game.TallenorAudioID.Contest_Cheering);
		mButtonObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		GameObject backGround = transform.FindChild("Image - Button - BG").gameObject;

		RectTransform tBackGroundRectTransform = backGround.GetComponent<RectTransform>();
		// Same bands as the camera button: scale 0.8 earns CoinPerCool, 0.5 CoinPerPerfect, 0.25
		// CoinPerCool and 0.1 CoinPerGood.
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
		
		// Unlike the camera button, no camera-effect signal is dispatched here; showTrailingBoom
		// sends the score.
		StartCoroutine(ShowClickEffects());
	}

	IEnumerator ShowClickEffects()
	{
		isClicked = true;
		Image[] tSprites = transform.GetComponentsInChildren<Image>();
		foreach (Image tSprite in tSprites) {
			tSprite.enabled = false;
		}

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
            if(tParticle != mTralling && tParticle != mBoom)
            {
                tParticle.Play();
            }	
		}

		StartCoroutine(showTrailingBoom());
		yield return new WaitForSeconds(1.0f);
		// isClicked was set before the first yield, so it stayed true for the whole second and
		// blocked the timeout path.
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
		// The score is sent once the trail has had its 0.5 s to reach mScoreWorldPos, with 0.5 s
		// left before the object is destroyed.
		mTShowSendScoreSignal.Dispatch(m_ButtonType,mOnceScore);
	}

	/// <summary>
	/// The coroutine only waits 0.5 s; ButtonDown stops it if a tap comes while InGuide is set.
	/// </summary>
	public void AddGuide()
	{
		InGuide = true;
		m_GuideCoroutine = StartCoroutine (DelayGuide ());
	}

	IEnumerator DelayGuide()
	{
		yield return new WaitForSeconds (0.5f);
	}

}
