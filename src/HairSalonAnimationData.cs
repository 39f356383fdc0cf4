/*
 * Picks the role's next animation clip in the salon, mixing basic clips with pose clips. While
 * poses are enabled, a countdown gives one pose, then two basic clips, then another pose, and no
 * pose repeats back to back. Turning poses off with SetPoseEnable makes every pick a basic clip.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

public class HairSalonAnimationData : ISceneAnimationData
{
    List<CCAnimationData> m_basicData;
    List<CCAnimationData> m_PoseData;

    /// <summary>
    /// Index of the last pose returned; -1 lets the first pick be any pose.
    /// </summary>
    int oldIndex = -1;
    int random_count = 0;
    bool m_PoseEnable = true;
    public HairSalonAnimationData()
    {
        m_basicData = new List<CCAnimationData>
        {
            new CCAnimationData("salon_standby", string.Empty)
        };

        m_PoseData = new List<CCAnimationData>
        {
            new CCAnimationData("salon_look", "player@salon_look"),
            new CCAnimationData("salon_smile", "player@salon_smile"),
            new CCAnimationData("salon_Blink", string.Empty),
            new CCAnimationData("salon_mirror", "player@salon_mirror")
        };
        
    }

    public CCAnimationData GetNextAnimData()
    {
        int animIndex;
        if (!m_PoseEnable)
        {
            animIndex = UnityEngine.Random.Range(0, m_basicData.Count);
            return m_basicData[animIndex];
        }

        if (random_count <= 0)
        {
            random_count = 2;

            animIndex = getRandomIndex();

            return m_PoseData[animIndex];
        }

        random_count--;

        animIndex = UnityEngine.Random.Range(0, m_basicData.Count);

        return m_basicData[animIndex];
    }

    /// <summary>
    /// Draws again until the index differs from the last pose, then remembers it; after pose 2, a
    /// draw of 2 is retried.
    /// </summary>
    int getRandomIndex() 
    {
        int randomIndex = UnityEngine.Random.Range(0, m_PoseData.Count);
        if (randomIndex != oldIndex)
        {
            oldIndex = randomIndex;
            return randomIndex;
        }
        
        return getRandomIndex();
    }

    public void SetPoseEnable(bool enable)
    {
        m_PoseEnable = enable;
    }
}
