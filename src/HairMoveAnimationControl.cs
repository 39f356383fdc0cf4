/*
 * Plays a three-phase blow animation (start, loop, end) on the attached Animation component,
 * running one coroutine at a time. beginStart and beginEnd each stop any running coroutine and
 * start CoroutinePlay with their clip; when the start clip finishes it chains to beginLoop, and
 * when the end clip finishes the current phase is cleared. m_CurrAnimData records the phase now
 * playing, so asking again for that same phase does nothing. Awake must run before any begin call,
 * because it fetches the Animation and builds the three clip descriptors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale;

public class HairMoveAnimationControl : GameView
{
	[HideInInspector]
	public Animation m_animation;
	private CCAnimationData m_CurrAnimData = null;

	private CCAnimationData startA;
	private CCAnimationData loopA;
	private CCAnimationData endA;

	private Coroutine m_Coroutine;
	private void Awake()
	{
		m_animation =  GetComponent<Animation>();
		startA = new CCAnimationData("blow_start", string.Empty, WrapMode.Once);
		loopA = new CCAnimationData("blow_loop", string.Empty, WrapMode.Loop);
		endA = new CCAnimationData("blow_end", string.Empty, WrapMode.Once);
	}

	public void beginStart()
	{
		if(!gameObject.activeSelf)
			return;
		// A repeated request is ignored, so calling beginStart every frame does not keep
		// restarting the clip.
		if (m_CurrAnimData == startA)
			return;

		if(m_Coroutine != null)
		{
			StopCoroutine(m_Coroutine);
			m_Coroutine = null;
		}
		m_Coroutine = StartCoroutine(CoroutinePlay(startA));
	}

	private void beginLoop()
	{
		if(!gameObject.activeSelf)
			return;
		if (m_CurrAnimData == loopA)
			return;
		if(m_Coroutine != null)
		{
			StopCoroutine(m_Coroutine);
			m_Coroutine = null;
		}

		m_Coroutine = StartCoroutine(CoroutinePlay(loopA));
	}

	public void beginEnd()
	{
		if(!gameObject.activeSelf)
			return;

		if (m_CurrAnimData == endA)
			return;

		if(m_Coroutine != null)
		{
			StopCoroutine(m_Coroutine);
			m_Coroutine = null;
		}

		m_Coroutine = StartCoroutine(CoroutinePlay(endA));
	}

	public IEnumerator CoroutinePlay(CCAnimationData pAnimData)
	{
		AnimationClip animClip = m_animation.GetClip(pAnimData.AnimName);
		if (animClip == null)
		{
			Debug.LogError("Animation lost : " + pAnimData.AnimName);
			yield break;
		}
		// The phase is recorded only once the clip is found, so a missing clip leaves the earlier
		// phase in place.
		m_CurrAnimData = pAnimData;
		m_animation.Stop();
		m_animation.wrapMode = pAnimData.mWrapMode;
		m_animation.CrossFade(pAnimData.AnimName, 0.1f);

		float AniLength = animClip.length;
		if (pAnimData.mWrapMode == WrapMode.Loop)
		{
			// The loop coroutine never ends on its own; it ends only when a later begin call stops
			// it.
			while(true)
			{
				yield return new WaitForSeconds(AniLength); 
			}
			
		}
		else
		{
			yield return new WaitForSeconds(AniLength);

			if (pAnimData == startA) 
				beginLoop();
			else if (pAnimData == endA)
			{
				// Clearing the phase lets a later beginEnd play the end clip again.
				m_CurrAnimData = null;
			}
		}

		
	}
}
