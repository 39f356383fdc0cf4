using Game;
using UnityEngine;

/// <summary>
/// One clip a character can play: the animator state, the clip's resource (empty when the
/// controller has it already), the voice played with it (if any) and whether it loops.
/// </summary>
public class CCAnimationData
{
	public string m_StateName;
	public string m_ClipName;
	public WrapMode m_WrapMode;
	public TallenorAudioID? m_Voice;

	public string AnimName
	{
		get { return m_StateName; }
	}

	public WrapMode mWrapMode
	{
		get { return m_WrapMode; }
	}

	public CCAnimationData(string stateName, string clipName, WrapMode wrapMode = WrapMode.Once)
	{
		m_StateName = stateName;
		m_ClipName = clipName;
		m_WrapMode = wrapMode;
	}

	public CCAnimationData(string stateName, TallenorAudioID voice, WrapMode wrapMode)
		: this(stateName, string.Empty, wrapMode)
	{
		m_Voice = voice;
	}
}
