/*
 * Runs one two-button tap prompt. Start shrinks both rings over a fixed show time, and the scale
 * of a ring when it is tapped sets that button's score. A tap hides its button and plays a rating
 * picture and particles. Half a second later a trail flies to the score position and the score
 * goes out through the injected signal. When the rings reach zero, any button not yet tapped is
 * sent as zero with a miss picture. The object destroys itself once both tap effects finish, or
 * one second after a miss; setButtonPosition places the pair and the flash line, and AddGuide adds
 * delayed hand hints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Game;
using ZenmeNia;


public class DanceSceneDoubleButton : TabTale.GameView 
{
	/// <summary>
	/// Score of the latest press, or 0 on a miss; both buttons share it and each press overwrites
	/// it, so the effect code reads it before any wait.
	/// </summary>
	private int mOnceScore = 0;

	/// <summary>
	/// Rating pictures use index 0 for the first button and 1 for the second; the trail and burst
	/// particle arrays below follow the same order.
	/// </summary>
	public GameObject[] mScorePerfect;
	public GameObject[] mScoreGood;
	public GameObject[] mScoreCool;
	public GameObject[] mScoreMiss;
	public ParticleSystem[] mTralling;
	public ParticleSystem[] mBoom;

	/// <summary>
	/// World point the trail particles fly to before the score is dispatched; setButtonPosition
	/// sets it.
	/// </summary>
	private Vector3 mScoreWorldPos; 
	
	public GameObject mButton1Obj;
	public GameObject mButton2Obj;

	public DanceButtonType m_ButtonType;

	// 闪电线
	[SerializeField] GameObject mFlash;
	/// <summary>
	/// The flash's local x scale is distance / mFlashWidth, so buttons exactly 479 units apart give
	/// a scale of 1.
	/// </summary>
	private float mFlashWidth = 479f;
	// 按钮
	[SerializeField] GameObject mDanceButton1;
	[SerializeField] GameObject mDanceButton2;
	// 当前点击的按钮
	private GameObject mCurClickButton;
	// 点击出现的图片
	private GameObject mBtnScoreObj;

	/// <summary>
	/// True from a press until its effect coroutine ends a second later; while it is set, further
	/// taps on that button are ignored.
	/// </summary>
	private bool isButton1Clicked = false;
	private bool isButton2Clicked = false;
	/// <summary>
	/// True once that button's effect has finished; when both are true the object is destroyed.
	/// </summary>
	private bool button1Clicked = false;
	private bool button2Clicked = false;

	/// <summary>
	/// Set when the shrink ends with both buttons already tapped; after that the press handlers
	/// ignore any tap.
	/// </summary>
	private bool mDanceEffectOver = false;

	/// <summary>
	/// Receives the button type and score for each result, with zero for a missed button.
	/// </summary>
	[Inject]
	public TShowSendScoreSignal mTShowSendScoreSignal { get; set; }

    private bool InGuide = false;
    /// <summary>
    /// Handle of the pending DelayGuide run, which the first tap stops while InGuide is set.
    /// </summary>
    private Coroutine m_GuideCoroutine;
    private CCGuideManager m_Guide_01, m_Guide_02;

	protected override void Start(){
		base.Start ();

		EventTriggerListener.Get(mButton1Obj).onDown = Button1Down;
		EventTriggerListener.Get(mButton2Obj).onDown = Button2Down;
		// The show clip: both rings shrink away, then the untapped buttons time out.
		LeanTween.scale(mDanceButton1.transform.FindChild("Image - Button - BG").gameObject, Vector3.zero, DanceSceneButton.ShowTime);
		// Only the second tween gets the completion callback; both tweens share one duration, so
		// the rings reach zero together and the callback then judges both buttons.
		LeanTween.scale(mDanceButton2.transform.FindChild("Image - Button - BG").gameObject, Vector3.zero, DanceSceneButton.ShowTime).setOnComplete(onButtonShowEnd);
	}
	
	/// <summary>
	/// Places both buttons at the given x,y while keeping their z, then lays the flash line between
	/// them: position at the midpoint, rotation from the slope and x scale from the distance.
	/// </summary>
	public void setButtonPosition(DoubleButtonData posData, Vector3 pScoreWorldPos, DanceButtonType pButtonType)
	{
		m_ButtonType = pButtonType;

		Vector3 pos_01 = new Vector3 (posData.pos_01.x,posData.pos_01.y,mDanceButton1.transform.localPosition.z);
		mDanceButton1.transform.localPosition = pos_01;
		
		Vector3 pos_02 = new Vector3 (posData.pos_02.x,posData.pos_02.y,mDanceButton2.transform.localPosition.z);
		mDanceButton2.transform.localPosition = pos_02;
		
		mScoreWorldPos = pScoreWorldPos;

		Vector2 pos_01_ = new Vector2 (mDanceButton1.transform.localPosition.x,mDanceButton1.transform.localPosition.y);
		Vector2 pos_02_ = new Vector2 (mDanceButton2.transform.localPosition.x,mDanceButton2.transform.localPosition.y);

		// Straight-line distance; for buttons at (0,0) and (300,400) it is 500, which gives an x
		// scale of 500/479, about 1.04.
		float distance = Mathf.Sqrt (Mathf.Abs (pos_01_.x - pos_02_.x) * Mathf.Abs (pos_01_.x - pos_02_.x) + Mathf.Abs (pos_01_.y - pos_02_.y) * Mathf.Abs (pos_01_.y - pos_02_.y));

		float angle;
		// A vertical pair would divide by zero, so the angle is set straight to 90 degrees.
		if (pos_02_.x - pos_01_.x == 0) {
			angle = 90f;
		} else {
			// Atan gives radians in -90..90, turned into degrees. Example: buttons at
			// (0,0) and (100,100) give 45.
			angle = Mathf.Rad2Deg * Mathf.Atan ((pos_02_.y - pos_01_.y) / (pos_02_.x - pos_01_.x));
		}


		mFlash.transform.localPosition = new Vector3((pos_01_.x + pos_02_.x) / 2,(pos_01_.y + pos_02_.y) / 2, mFlash.transform.localPosition.z);
		// Rotate turns relative to the current rotation, so the angle is added to whatever z
		// rotation the flash already has.
		mFlash.transform.Rotate (new Vector3 (0f, 0f, angle));
		mFlash.transform.localScale = new Vector3 (distance / mFlashWidth, mFlash.transform.localScale.y, mFlash.transform.localScale.z);
	}


	private void onButtonShowEnd () {
		// A tap whose effect is over counts as tapped too.
		isButton1Clicked |= button1Clicked;
		isButton2Clicked |= button2Clicked;
		// Neither button was tapped: both are marked handled so later taps are ignored, two zeros
		// are dispatched (one per button), every image under this object is hidden, and both miss
		// pictures play before the object is destroyed.
		if(!isButton1Clicked && !isButton2Clicked) {

			isButton1Clicked = true;
			isButton2Clicked = true;
			
			mOnceScore = 0;
			mTShowSendScoreSignal.Dispatch(m_ButtonType, mOnceScore);
			mTShowSendScoreSignal.Dispatch(m_ButtonType, mOnceScore);
			
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss);
			
			mButton1Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
			mButton2Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
			
			//隐藏按钮和进度条
			Image[] tSprites = transform.GetComponentsInChildren<Image> ();
			foreach(Image tSprite in tSprites) {
				tSprite.enabled = false;
			}
			mFlash.SetActive (false);

			foreach(GameObject obj in mScoreMiss){
				obj.SetActive(true);

				Animation pAnimation = obj.GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}
            
			StartCoroutine(showMissEffect());
		} 
		else if (isButton1Clicked && !isButton2Clicked) {
			
			// Only the second button was missed, so only its subtree is hidden and only the miss
			// picture at index 1 is shown.
			isButton2Clicked = true;
			
			mOnceScore = 0;
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss);
			
			mTShowSendScoreSignal.Dispatch(m_ButtonType, mOnceScore);
			
			mButton2Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;

			//隐藏按钮和进度条
			Image[] tSprites = mDanceButton2.transform.GetComponentsInChildren<Image> ();
			foreach(Image tSprite in tSprites) {
				tSprite.enabled = false;
			}
			mFlash.SetActive (false);

			mScoreMiss[1].SetActive(true);
			Animation pAnimation = mScoreMiss[1].GetComponent<Animation> ();
			pAnimation.Play ("Dance_UI_Cool_Effect");
			
			StartCoroutine(showMissEffect());
		} 
		else if (!isButton1Clicked && isButton2Clicked) {
			
			// Same as the case above but for the first button, using index 0.
			isButton1Clicked = true;
			
			mOnceScore = 0;
			TallenorAudio.PlaySound(TallenorAudioID.Contest_Miss);
			
			mTShowSendScoreSignal.Dispatch(m_ButtonType, mOnceScore);
			
			mButton1Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;

			//隐藏按钮和进度条
			Image[] tSprites = mDanceButton1.transform.GetComponentsInChildren<Image> ();
			foreach(Image tSprite in tSprites) {
				tSprite.enabled = false;
			}
			mFlash.SetActive (false);

			mScoreMiss[0].SetActive(true);
			Animation pAnimation = mScoreMiss[0].GetComponent<Animation> ();
			pAnimation.Play ("Dance_UI_Cool_Effect");
			
			StartCoroutine(showMissEffect());
		} 
		else {
			// Both buttons were tapped in time, so destroying the object is left to the effect
			// coroutines.
			mDanceEffectOver = true;
		}
	}
	
	IEnumerator showMissEffect()
	{
		// Gives the miss pictures one second to play before the object is removed.
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}

	private void Button1Down(GameObject pObj)
	{
        // A tap removes its hand hint; the first one stops their delayed creation.
        if (m_Guide_01 != null)
        {
            Destroy(m_Guide_01.gameObject);
            m_Guide_01 = null;
        }
        if (InGuide)
        {
            InGuide = false;
            StopCoroutine(m_GuideCoroutine);
        }

        // A tap is ignored if its button has finished, if a press on it is still running, or if
        // the round is closed; the hint removal above runs even then.
        if (button1Clicked)
        {
			return;
		}

		if(isButton1Clicked){
			return ;
		}

		if(mDanceEffectOver){
			return;
		}

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Plosive);
		TallenorAudio.PlaySound(TallenorAudioID.Contest_Cheering);

		// Stops raycasts on this button at once, so a second pointer down cannot reach it.
		mButton1Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		isButton1Clicked = true;
		mCurClickButton = mDanceButton1;
		// The ring image whose current scale onButtonPress reads as the timing.
		mBtnScoreObj = mDanceButton1.transform.FindChild ("Image - Button - BG").gameObject;

		onButtonPress();
	}

	private void Button2Down(GameObject pObj)
	{
        // Same steps as Button1Down but for the second button, except that only the plosive sound
        // plays.
        if (m_Guide_02 != null)
        {
            Destroy(m_Guide_02.gameObject);
            m_Guide_02 = null;
        }
        if (InGuide)
        {
            InGuide = false;
            StopCoroutine(m_GuideCoroutine);
        }

        if (button2Clicked)
        {
			return;
		}
		if(isButton2Clicked){
			return ;
		}

		if(mDanceEffectOver){
			return;
		}

		TallenorAudio.PlaySound(TallenorAudioID.Contest_Plosive);

		mButton2Obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		isButton2Clicked = true;
		mCurClickButton = mDanceButton2;
		mBtnScoreObj = mDanceButton2.transform.FindChild ("Image - Button - BG").gameObject;
		
		onButtonPress();
	}

	private void onButtonPress()
	{
		// The rating comes from the ring's scale at the moment of the press, with Perfect in the
		// middle band. A press at scale 0.5 scores CoinPerPerfect, at 0.8 or 0.25 CoinPerCool, at
		// 1 or 0.1 CoinPerGood; only a negative scale gives CoinPerMiss.
		if (mBtnScoreObj.transform.localScale.x >= 1) {
			mOnceScore = GameGlobalData.CoinPerGood;	
		} else if (mBtnScoreObj.transform.localScale.x >= 0.7f) {
			mOnceScore = GameGlobalData.CoinPerCool;	
		} else if (mBtnScoreObj.transform.localScale.x >= 0.3f) {
			mOnceScore = GameGlobalData.CoinPerPerfect;	
		} else if (mBtnScoreObj.transform.localScale.x >= 0.2f) {
			mOnceScore = GameGlobalData.CoinPerCool;	
		} else if (mBtnScoreObj.transform.localScale.x >= 0f) {
			mOnceScore = GameGlobalData.CoinPerGood;	
		} else {
			mOnceScore = GameGlobalData.CoinPerMiss;	
		}
		
		StartCoroutine(showClickEffects(mOnceScore));
	}
	
	/// <summary>
	/// Runs the visual effect for the pressed button right away, then after one second marks that
	/// button finished; once both are finished, the object is destroyed.
	/// </summary>
	IEnumerator showClickEffects(int pScore)
	{
		//隐藏按钮和进度条
		Image[] tSprites = mCurClickButton.transform.GetComponentsInChildren<Image> ();
		foreach(Image tSprite in tSprites) {
			tSprite.enabled = false;
		}
		mFlash.SetActive (false);

		// 显示图片效果
		if(mOnceScore == GameGlobalData.CoinPerPerfect){
			if(mCurClickButton == mDanceButton1){
				mScorePerfect[0].SetActive(true);
				Animation pAnimation = mScorePerfect[0].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}else{
				mScorePerfect[1].SetActive(true);
				Animation pAnimation = mScorePerfect[1].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}
		}else if (mOnceScore == GameGlobalData.CoinPerCool){
			if(mCurClickButton == mDanceButton1){
				mScoreCool[0].SetActive(true);
				Animation pAnimation = mScoreCool[0].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}else{
				mScoreCool[1].SetActive(true);
				Animation pAnimation = mScoreCool[1].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}
		}else if(mOnceScore == GameGlobalData.CoinPerGood){
			if(mCurClickButton == mDanceButton1){
				mScoreGood[0].SetActive(true);
				Animation pAnimation = mScoreGood[0].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}else{
				mScoreGood[1].SetActive(true);
				Animation pAnimation = mScoreGood[1].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}
		}else{
			if(mCurClickButton == mDanceButton1){
				mScoreMiss[0].SetActive(true);
				Animation pAnimation = mScoreMiss[0].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}else{
				mScoreMiss[1].SetActive(true);
				Animation pAnimation = mScoreMiss[1].GetComponent<Animation> ();
				pAnimation.Play ("Dance_UI_Cool_Effect");
			}
		}

		// 粒子效果
		ParticleSystem[] tParticles = mCurClickButton.transform.GetComponentsInChildren<ParticleSystem> ();
		foreach(ParticleSystem tParticle in tParticles) {
			// The trail and burst particles are skipped here because showTrailingBoom plays them
			// itself.
			if(tParticle != mTralling[0] && tParticle != mBoom[0] && tParticle != mTralling[1] && tParticle != mBoom[1]){
				tParticle.Play();
			}
		}
		// Started before the wait, so it reads mCurClickButton while that still names this press's
		// button.
		StartCoroutine(showTrailingBoom(pScore));

		yield return new WaitForSeconds(1.0f);

		// mCurClickButton holds the latest press, so when both presses are still running, the one
		// finishing now is the other button. Example: button 1 at 0 s, button 2 at 0.3 s. At 1 s
		// both flags are set and mCurClickButton is button 2, so button 1 is marked done; at 1.3 s
		// only button 2 is in progress and the else branch marks it done.
		if(isButton1Clicked && isButton2Clicked){
			if(mCurClickButton == mDanceButton1){
				isButton2Clicked = false;
				button2Clicked = true;
			}else{
				isButton1Clicked = false;
				button1Clicked = true;
			}
		}else{
			if(mCurClickButton == mDanceButton1){
				isButton1Clicked = false;
				button1Clicked = true;
			}else{
				isButton2Clicked = false;
				button2Clicked = true;
			}
		}

		// Destroys the object only when both buttons' effects are done; a single finished tap
		// waits for the other one or for the miss path.
		if(button1Clicked && button2Clicked){
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Moves the trail and burst to mScoreWorldPos over 0.5 s, then swaps the trail for the burst
	/// and dispatches the score, so the score arrives half a second after the tap.
	/// </summary>
	IEnumerator showTrailingBoom(int pScore)
	{
		// 粒子效果
		if (mCurClickButton == mDanceButton1) {
			mTralling [0].Play ();
			LeanTween.move (mTralling [0].gameObject, mScoreWorldPos, 0.5f);
			LeanTween.move (mBoom [0].gameObject, mScoreWorldPos, 0.5f);
			yield return new WaitForSeconds (0.5f);
			mTralling [0].Stop ();
			mBoom [0].Play ();
			mTShowSendScoreSignal.Dispatch (m_ButtonType, pScore);
		} else {
			mTralling [1].Play ();
			LeanTween.move (mTralling [1].gameObject, mScoreWorldPos, 0.5f);
			LeanTween.move (mBoom [1].gameObject, mScoreWorldPos, 0.5f);
			yield return new WaitForSeconds (0.5f);
			mTralling [1].Stop ();
			mBoom [1].Play ();
			mTShowSendScoreSignal.Dispatch (m_ButtonType, pScore);
		}
	}

    public void AddGuide() 
    {
        // InGuide lets the first tap stop the delay, so if a tap comes first no hints appear.
        InGuide = true;
        m_GuideCoroutine = StartCoroutine(DelayGuide());
    }

    IEnumerator DelayGuide() 
    {
        // The hints appear after a half-second delay; a tap inside that window cancels both.
        yield return new WaitForSeconds(0.5f);
        m_Guide_01 = CCGuideManager.Create(mDanceButton1.transform);
        m_Guide_02 = CCGuideManager.Create(mDanceButton2.transform);

        m_Guide_01.ShowHandClick(mDanceButton1.transform.position);
        m_Guide_02.ShowHandClick(mDanceButton2.transform.position);
    }
}


/// <summary>
/// Holds the two local x,y button positions that setButtonPosition reads.
/// </summary>
public class DoubleButtonData{
	public Vector2 pos_01;
	public Vector2 pos_02;

	public DoubleButtonData(Vector2 _01, Vector2 _02)
	{
		pos_01 = _01;
		pos_02 = _02;
	}
}
