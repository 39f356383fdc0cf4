/*
 * A drag tool that sprays perfume while it is held. Each frame of a drag moves the perfume
 * particle to a marker on the icon and fills a progress bar at 0.4 per second. At that rate a drag
 * held for 2.5 seconds reaches full, and the face effect plays once at the moment the bar fills.
 * Only a drag that ends with the bar full plays the perfume face animation and signals the next
 * category.
 */
using UnityEngine;
public class SpaPerfumeButton : SpaDragButton
{
    [SerializeField]
    private UnityEngine.UI.Image m_Progress;

    [SerializeField]
    private UnityEngine.Transform m_ParticlePos;

    [SerializeField]
    private GameObject m_Shadow;

    [SerializeField]
    private SpaCategory m_category;


    /// <summary>
    /// Fill level from 0 to 1. Reset at every drag start, so progress from separate drags is not
    /// added together.
    /// </summary>
    private float m_Amount;

    protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);

        if (m_Shadow != null)
        {
            m_Shadow.SetActive (false);
        }
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.CharacterControl.FaceToCamera();

        SpaData.Instance.canDrag = false;

        m_Amount = 0f;
        m_Progress.fillAmount = m_Amount;
        m_Progress.gameObject.SetActive(true);

        ZenmeNia.TallenorAudio.PlayOnTarget(gameObject, Game.TallenorAudioID.Spa_Perfume, true);
    }
   
   
    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
    }


    protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        if (m_Shadow != null)
        {
            m_Shadow.SetActive(true);
        }
        m_Progress.gameObject.SetActive(false);
        SpaData.Particle.HidePerfume();

        SpaData.CharacterControl.spaAnimtion.SetAutoSwithEnable(true);
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.Instance.canDrag = true;

        // The exact comparison works because the Clamp in Update yields exactly 1 once the amount
        // passes 1.
        if (m_Amount == 1f)
        {
			SpaData.CharacterControl.spaAnimtion.Play(SpaData.Instance.CA_Face_Perfume);
            m_NextSingal.Dispatch(SpaCategory.Perfume.GetNext());
        }
        ZenmeNia.TallenorAudio.StopOnTarget(gameObject);
    }


    void Update()
    {
        // m_InDrag comes from the base class, so filling and particle updates happen only between
        // drag start and drag end.
        if (!m_InDrag)
        {
            return;
        }

        UpdateParticle();

        // Keeps the fill level from before this frame, so the face effect fires only on the frame
        // the bar first reaches 1.
        float percent = m_Amount;
        // For example, at 60 fps a frame adds about 0.0067, and 2.5 seconds of dragging reaches 1.
        m_Amount += UnityEngine.Time.deltaTime * 0.4f;
        m_Amount = UnityEngine.Mathf.Clamp(m_Amount, 0f, 1f);


        m_Progress.fillAmount = m_Amount;

        if (percent < 1f && m_Amount == 1f)
        {
            SpaData.CharacterControl.PlayFaceEffect();
        }
    }

    void UpdateParticle()
    {
        // The marker is a UI object, so its position is converted to screen space before the
        // particle is shown there.
        UnityEngine.Vector3 screenPos = CCTool.GetUIToScreenPos(m_ParticlePos.position);
        SpaData.Particle.ShowPerfume(screenPos);
    }
}
