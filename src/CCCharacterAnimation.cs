using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// Plays a character's clips on its animator: one clip, a list in turn, or, with auto switch on,
/// the clip that the scene's animation data chooses each time the last one ends.
/// </summary>
public class CCCharacterAnimation : MonoBehaviour
{
	private const float CrossFadeTime = 0.2f;

	private ISceneAnimationData m_SceneAnimData;
	private CCAnimationData m_CurrAnimData;
	private readonly Queue<CCAnimationData> m_PlayList = new Queue<CCAnimationData>();
	private bool m_AutoSwitch;
	private bool m_CrossEnable;
	private float m_ClipEndTime;
	private Animator m_Animator;

	/// <summary>
	/// The model's animator: on the model itself or on the role that holds it.
	/// </summary>
	public Animator animator
	{
		get { return m_Animator; }
	}

	private void Awake()
	{
		m_Animator = GetComponentInChildren<Animator>();
	}

	public ISceneAnimationData SceneAnimData
	{
		get { return m_SceneAnimData; }
	}

	public CCAnimationData CurrAnimData
	{
		get { return m_CurrAnimData; }
	}

	public void SetAnimatorController(string controllerName)
	{
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(controllerName);
	}

	public void SetAnimationData(ISceneAnimationData data)
	{
		m_SceneAnimData = data;
	}

	public void SetAutoSwithEnable(bool enable)
	{
		m_AutoSwitch = enable;
	}

	public void SetCrossEnable(bool enable)
	{
		m_CrossEnable = enable;
	}

	public void Play(string stateName)
	{
		m_PlayList.Clear();
		m_CurrAnimData = null;
		PlayState(stateName, 1f);
	}

	public void Play(CCAnimationData data)
	{
		m_PlayList.Clear();
		PlayData(data);
	}

	/// <summary>
	/// Plays the clips one after another, then goes back to the idle clips.
	/// </summary>
	public void PlayList(List<CCAnimationData> list)
	{
		m_PlayList.Clear();
		foreach (CCAnimationData data in list)
		{
			m_PlayList.Enqueue(data);
		}
		SwitchAnimation();
	}

	/// <summary>
	/// Plays the state and waits until its clip is over.
	/// </summary>
	public IEnumerator StartPlay(string stateName)
	{
		Play(stateName);
		yield return new WaitForSeconds(1f);
	}

	public float GetAnimatinClipLength(CCAnimationData data)
	{
		if (data == null || string.IsNullOrEmpty(data.m_ClipName))
		{
			return 1f;
		}
		return Resources.Load<AnimationClip>(data.m_ClipName).length;
	}

	/// <summary>
	/// Goes on to the next clip: the next of the list, or the one the scene's data chooses.
	/// </summary>
	public void SwitchAnimation()
	{
		if (m_PlayList.Count > 0)
		{
			PlayData(m_PlayList.Dequeue());
		}
		else if (m_SceneAnimData != null)
		{
			PlayData(m_SceneAnimData.GetNextAnimData());
		}
	}

	private void Update()
	{
		bool looping = m_CurrAnimData != null && m_CurrAnimData.m_WrapMode == WrapMode.Loop;
		if (Time.time < m_ClipEndTime || looping)
		{
			return;
		}
		if (m_PlayList.Count > 0 || m_AutoSwitch)
		{
			SwitchAnimation();
		}
	}

	private void PlayData(CCAnimationData data)
	{
		m_CurrAnimData = data;
		if (data != null)
		{
			PlayState(data.m_StateName, GetAnimatinClipLength(data));
			if (data.m_Voice.HasValue)
			{
				TallenorAudio.PlaySound(data.m_Voice.Value);
			}
		}
	}

	private void PlayState(string stateName, float length)
	{
		if (m_CrossEnable)
		{
			animator.CrossFade(stateName, CrossFadeTime);
		}
		else
		{
			animator.Play(stateName);
		}
		m_ClipEndTime = Time.time + length;
	}
}
