/*
 * Lets the player drag a steam tool over the selected character's face and fills a progress bar
 * while the tool's particle point is over the face. Drag start resets progress, starts the looping
 * steam sound and closes the eyes. Update adds 0.4 per second while the face is touched, so a full
 * bar takes 2.5 seconds of contact. Reaching 1 erases the steam textures once, and the next
 * category is dispatched only if the bar was full when the drag ended.
 */
using Game;
using ZenmeNia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpaSteamButton : SpaDragButton
{
    [SerializeField] Sprite m_Spirte_Normal;
    [SerializeField] Sprite m_Spirte_Drag;

    [SerializeField] GameObject m_Shadow;

    [SerializeField] SpaCategory m_category;

    [SerializeField] Image m_Progress;
    [SerializeField] Image m_IconImage;

    [SerializeField] Transform m_ParticlePos;
    float m_Amount;

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);
        if (m_Shadow != null)
        {
            m_Shadow.SetActive(false);
        }
        m_IconImage.sprite = m_Spirte_Drag;
        // Progress resets on every new drag, so partial steaming does not carry over between
        // drags.
        m_Amount = 0f;
        m_Progress.fillAmount = m_Amount;
        m_Progress.gameObject.SetActive(true);
        TallenorAudio.PlayOnTarget(this.gameObject, TallenorAudioID.Spa_Steam, true);
        SpaData.CharacterControl.FaceToCamera();
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        // Turns off other dragging while steaming; drag end turns it back on.
        SpaData.Instance.canDrag = false;
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        UpdateParticle();
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);
        if (m_Shadow != null)
        {
            m_Shadow.SetActive(true);
        }
        m_IconImage.sprite = m_Spirte_Normal;
        m_Progress.gameObject.SetActive(false);
        SpaData.Particle.HideSteam();
        // The clamp in Update sets the amount to exactly 1.0, so this equality test is dependable
        // for a completed fill.
        if (m_Amount == 1.0f)
        {
            m_NextSingal.Dispatch(m_category);
        }
        TallenorAudio.StopOnTarget(this.gameObject);
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.Instance.canDrag = true;
    }

    void Update()
    {
        // Progress only grows during a drag, and only while the particle point's screen position
        // is over the face.
        if (!m_InDrag) return;

        Vector3 targetScreenPoint = CCTool.GetUIToScreenPos(m_ParticlePos.transform.position);
        if (SpaData.CharacterControl.IsTouchFace(targetScreenPoint))
        {
            float lastAmount = m_Amount;
            // For example, at 60 frames per second each frame adds about 0.0067, so the bar is
            // full after about 150 frames.
            m_Amount += Time.deltaTime * 0.4f;
            m_Amount = Mathf.Clamp(m_Amount, 0f, 1f);
            m_Progress.fillAmount = m_Amount;
            // Compared with the value before this frame, so the erase and the face effect fire
            // only on the frame the bar first fills, not on every later frame.
            if (lastAmount < 1.0f && m_Amount == 1.0f)
            {
                SpaData.CharacterControl.EraseTextures(SpaCategory.Steam);
                SpaData.CharacterControl.PlayFaceEffect();
            }
        }
    }

    /// <summary>
    /// Called on every drag move, so the steam particles follow the same UI point that Update tests
    /// against the face.
    /// </summary>
    void UpdateParticle()
    {
        Vector3 targetScreenPoint = CCTool.GetUIToScreenPos(this.m_ParticlePos.position);
        SpaData.Particle.ShowSteam(targetScreenPoint);
    }

}
