using System.Collections.Generic;
using ZenmeNia;

/// <summary>
/// Picks the faces of the makeup animator: the standby face twice, then another face, while
/// switching is enabled; only the standby face while it is not.
/// </summary>
public class MakeupAnimationData : ISceneAnimationData
{
	private readonly CCAnimationData m_Standby = new CCAnimationData("face_standby", string.Empty);
	private readonly List<CCAnimationData> m_Faces = new List<CCAnimationData>
	{
		new CCAnimationData("face_hi", string.Empty),
		new CCAnimationData("face_look", string.Empty),
		new CCAnimationData("face_happylook", string.Empty),
	};
	private bool m_EnableSwitch = true;
	private int m_StandbyCount;

	public void SetEnableSwitch(bool enable)
	{
		m_EnableSwitch = enable;
	}

	public CCAnimationData GetNextAnimData()
	{
		if (!m_EnableSwitch || m_StandbyCount < 2)
		{
			m_StandbyCount++;
			return m_Standby;
		}
		m_StandbyCount = 0;
		return m_Faces[UnityEngine.Random.Range(0, m_Faces.Count)];
	}
}
