using ZenmeNia;

/// <summary>
/// The idle clips of a character in the makeup animator: the standby face.
/// </summary>
public class MakeupAnimationData : ISceneAnimationData
{
    private readonly CCAnimationData m_Standby = new CCAnimationData("face_standby", string.Empty);

    public CCAnimationData GetNextAnimData()
    {
        return m_Standby;
    }
}
