/*
 * Drag tool that paints on the character's main canvas with whatever layer, mode and brush that
 * kit currently holds, since it never configures the kit itself. Each move raycasts the icon onto
 * the head collider, paints at the hit UV, and marks one nearby point in SpaData.m_ConcealerData
 * finished. When all points are finished, painting stops, the concealer layer is reset and the
 * face effect plays. The next drag end dispatches the next signal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;
using Game;

public class SpaConcealerButton : SpaDragButton {
    [SerializeField]
    private GameObject m_Shadow;
    [SerializeField]
    public Texture2D brushMask;

    [SerializeField]
    public Texture2D canvasMask;

    [SerializeField]
    private ParticleSystem m_Particle;

    [SerializeField]
    private SpaCategory m_category;

    private MeshCollider m_TargetCollider;
    private TallenorMakeupPaintKit m_MainMakeupKit;

    protected override void Start()
    {
        base.Start();
        m_TargetCollider = SpaData.CharacterControl.HeadCollider;
        // Concealer progress is shared, so it is cleared again when this button starts.
        SpaData.Instance.m_ConcealerData.Clear();
        m_MainMakeupKit = SpaData.CharacterControl.MainPaintKit;
    }

    /// <summary>
    /// Once set, it is never cleared here: later moves skip painting and every later drag end
    /// dispatches the next signal.
    /// </summary>
    private bool m_Finished;

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);

        if (m_Shadow != null)
        {
            m_Shadow.SetActive(false);
        }

        TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Spa_Concealer);

        SpaData.CharacterControl.FaceToCamera();
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.Instance.canDrag = false;
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        if (!m_Finished)
        {
            Paint();
        }
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        if (m_Shadow != null)
        {
            m_Shadow.SetActive(true);
        }

        if (m_Finished)
        {
            m_NextSingal.Dispatch(m_category);
        }

        if (m_Particle.isPlaying)
        {
            m_Particle.Stop();
        }

        TallenorAudio.StopOnTarget(gameObject);
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.Instance.canDrag = true;
    }

    private void Paint()
    {
        Vector3 screenPos = CCTool.GetUIToScreenPos(m_Icon.transform.position);
        RaycastHit hitInfo = CCCollider.GetColliderHit(m_TargetCollider, screenPos);

        if (hitInfo.collider != null)
        {
            m_MainMakeupKit.Paint(hitInfo.textureCoord);
            CheckHitOverPos(hitInfo.textureCoord);

            if (!m_Particle.isPlaying)
            {
                m_Particle.Play();
            }
        }
        else
        {
            // Ending the stroke on a miss keeps separate contacts from joining into one line.
            m_MainMakeupKit.PaintEnd();
            m_Particle.Stop();
        }
    }

    /// <summary>
    /// Only unfinished points are tested, within squared UV distance 0.004, about 0.063. At most
    /// one point is marked per call. For example, a point at (0.3, 0.4) and a hit at (0.35, 0.43)
    /// give 0.0034, so it is marked.
    /// </summary>
    private void CheckHitOverPos(Vector2 pTargetPos)
    {
        SpaItemData data = SpaData.Instance.m_ConcealerData;
        bool IsFinished = data.IsAllFinished();
        if (IsFinished) return;

        var posList = data.m_PosData;
        int count = posList.Count;
        for (int i = 0; i < count; i++)
        {
            if (data.IsFinished(i)) continue;
            if (Vector2.SqrMagnitude(posList[i] - pTargetPos) < 0.004)
            {
                data.AddFinished(i);
                if (!IsFinished && data.IsAllFinished())
                {
                    m_Finished = true;
                    SpaData.CharacterControl.EraseTextures(SpaCategory.Concealer);
                    SpaData.CharacterControl.PlayFaceEffect();
                }
                break;
            }
        }
    }
}
