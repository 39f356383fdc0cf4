/*
 * Drag tool that paints a cleanser-style layer onto the character's detail canvas and tracks
 * progress against shared target points. A press points the detail kit at this button's layer and
 * pattern and turns the face to the camera. Each drag move raycasts the icon onto the head
 * collider, paints at the hit UV, and removes one nearby point from SpaData.m_PaintPosList. When
 * that list empties, the face effect plays and the matching main-kit layer is reset. Drag end
 * restores the shadow, icon, eyes and dragging according to the category.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;
using Game;

public class SpaCleanserButton : SpaDragButton {

    [SerializeField]
    private GameObject m_Shadow;

    [SerializeField]
    public Texture2D brushMask;

    [SerializeField]
    public Texture2D canvasMask;

    [SerializeField]
    private SpaCategory m_category;

    [SerializeField]
    private GameObject iconImage;

    private Collider m_TargetCollider;
    private TallenorMakeupPattern m_Patten;
    private SpaMaskControl m_MaskControl;

    protected override void Start()
    {
        base.Start();
        // The character must already be initialised, because the head collider is only created
        // during its Init.
        m_TargetCollider = SpaData.CharacterControl.HeadCollider;
        m_Patten = new TallenorMakeupPattern(canvasMask, TallenorMakeupPattern.FillMode.CanvasArea);
        m_MaskControl = GetComponentInParent<SpaMaskControl>();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_Patten = null;
    }

    protected override void OnButtonPress(bool press)
    {
        base.OnButtonPress(press);

        if (press)
        {
            InitMainMakeupKitData();
            SpaData.CharacterControl.FaceToCamera();
        }
    }

    private TallenorMakeupPaintKit m_MakeupKit;
    /// <summary>
    /// Runs on every press so the detail kit's layer, paint mode, brush size and pattern match this
    /// button, whatever they were last set to.
    /// </summary>
    private void InitMainMakeupKitData()
    {
        m_MakeupKit = SpaData.CharacterControl.DetailPaintKit;

        m_MakeupKit.SetCurrentCanvasLayer(m_category.GetPaintLayer());
        m_MakeupKit.IsEraseMode = false;
        // Gives half the mask width rounded up: 64 gives 32 and 65 gives 33.
        m_MakeupKit.CurrentBrush.SetSize((brushMask.width + 1) / 2);
        m_MakeupKit.CurrentPattern = m_Patten;
    }

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);

        if (iconImage != null)
        {
            iconImage.transform.localEulerAngles = new Vector3(0, 180, 70);
        }

        if (m_Shadow != null)
        {
            m_Shadow.SetActive(false);
        }

        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.Instance.canDrag = false;

        // Captured at drag start so that a list that is already empty skips target checks and
        // triggers the finished branch on release.
        m_finisehd = IsFinished();
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        Paint();
    }

    private bool m_finisehd;

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        PlayAudioEffect(false);

        if (m_Shadow != null)
        {
            m_Shadow.SetActive(true);
        }

        if (iconImage != null)
        {
            iconImage.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        // For a mask, the eyes reopen only outside the cucumber state, and the mask control judges
        // completion. Other categories reopen the eyes and, if the list was empty, swap the
        // inherited plant control for its nozzle.
        if ( m_category == SpaCategory.Mask )
        {
            if (!SpaData.Instance.InCucumberState())
            {
                SpaData.CharacterControl.SetEyeOpenEnable(true);
            }

            if (m_MaskControl != null)
            {
                m_MaskControl.CheckFaceFinished();
            }
        }
        else
        {
            SpaData.CharacterControl.SetEyeOpenEnable(true);

            if (m_finisehd)
            {
                m_PlantControl.Hide();
                m_PlantControl.nozzle.Show();
            }
        }

        // Dragging stays blocked while a mask is pasted.
        if ( !SpaData.Instance.isPasteMask)
        {
            SpaData.Instance.canDrag = true;
        }
    }

    private void Paint()
    {
        Vector3 screenPos = CCTool.GetUIToScreenPos(m_Icon.transform.position);

        RaycastHit hitInfo = CCCollider.GetColliderHit(m_TargetCollider, screenPos);

        if (hitInfo.collider != null)
        {
            m_MakeupKit.Paint(hitInfo.textureCoord);
            CheckHitOverPos(hitInfo.textureCoord);
            PlayAudioEffect(true);
        }
        else
        {
            // Ending the stroke on a miss keeps the next hit from being joined to the last one
            // across the gap.
            m_MakeupKit.PaintEnd();
            PlayAudioEffect(false);
        }
    }
    
    /// <summary>
    /// A hit claims the first point within squared UV distance 0.0036, a radius of 0.06, and stops.
    /// For example, a point at (0.5, 0.5) and a hit at (0.54, 0.54) give 0.0032, so the point is
    /// removed. The break makes removing inside the loop harmless.
    /// </summary>
    private void CheckHitOverPos(Vector2 pTargetPos)
    {
        if (m_finisehd) return;

        var posList = SpaData.Instance.m_PaintPosList;
        int count = posList.Count;
        for (int i = 0; i < count; i++)
        {
            if (Vector2.SqrMagnitude(posList[i] - pTargetPos) < 0.0036)
            {
                posList.RemoveAt(i);

                Debug.LogWarning(SpaCategory.Cleanser.ToString() + " num " + posList.Count);
                if (!m_finisehd && IsFinished())
                {
                    m_finisehd = true;
                    SpaData.CharacterControl.PlayFaceEffect();
                    // Painting went to the detail kit, but this reset acts on the main kit's layer
                    // for the same category.
                    SpaData.CharacterControl.EraseTextures(m_category);
                }

                break;
            }
        }
    }

    /// <summary>
    /// The list lives in SpaData, so every cleanser button reads the same progress.
    /// </summary>
    public bool IsFinished()
    {
        return SpaData.Instance.m_PaintPosList.Count == 0;
    }

    /// <summary>
    /// The flag makes the sound start once per contact and stop once, instead of restarting on
    /// every drag move.
    /// </summary>
    private void PlayAudioEffect(bool enable)
    {
        if (enable && !m_InPlaySound)
        {
            m_InPlaySound = true;
            TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Spa_Cleanser);
        }
        else if (!enable && m_InPlaySound)
        {
            m_InPlaySound = false;
            TallenorAudio.StopOnTarget(gameObject);
        }
    }

    bool m_InPlaySound;
}
