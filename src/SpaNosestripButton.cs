/*
 * Drives a nose strip through two drags. The first release marks it in use, tweens it onto the
 * face, and reports through OnMoveEnd(true). The owning control then gives it a tray slot and
 * calls PrepareRemove. That fills a progress bar, during which dragging is blocked, and then
 * blinks the icon until the next drag. The second release tweens the strip into the tray slot and
 * reports OnMoveEnd(false).
 */
using System;
using System.Collections;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpaNosestripButton : SpaDragButton
{
    public Action OnDragEnd = () => { };
    public Action<SpaNosestripButton,bool> OnMoveEnd = (SpaNosestripButton button,bool inUsing) => { };
    private bool InUsing;
    private Coroutine m_WaitCoroutine;
    /// <summary>
    /// The target local position for the pasted strip, under the plant's parent.
    /// </summary>
    private Vector3 EndPos = new Vector3(-64f, 340f, 0);
    private bool canDrag = true;
    [SerializeField]
    private float speed = 1f;
    /// <summary>
    /// This is the fill added per second. From empty, the bar fills in about 1 / 0.6 ≈ 1.67
    /// seconds.
    /// </summary>
    private float processSpeed = 0.6f;
    [SerializeField]
    private GameObject m_Shadow;
    [SerializeField]
    private Image m_ProcessImage;
    [SerializeField]
    private SpaCategory m_category;

    private float GetProcessBarValue
    {
        // This reads as 0 while the bar is hidden, so an inactive bar counts as empty even if its
        // image keeps an old fill.
        get
        {
            return m_ProcessImage.gameObject.activeSelf ? m_ProcessImage.fillAmount : 0;
        }
    }

    private float m_Amount;

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        base.OnCCDragStart(eventData);

        if (m_Shadow != null)
        {
            m_Shadow.gameObject.SetActive(false);
        }
        SpaData.CharacterControl.FaceToCamera();
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.Instance.canDrag = false;
        // This stops the blink loop started by PrepareRemove. The icon is then forced visible,
        // because the blink may have left it hidden.
        if (m_WaitCoroutine != null)
        {
            StopCoroutine(m_WaitCoroutine);
        }

        m_Icon.gameObject.SetActive(true);

        if (InUsing)
        {
            ZenmeNia.TallenorAudio.PlaySound(TallenorAudioID.Spa_NosestripDown, false);
        }
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        base.OnCCDragMove(eventData);
        // The current local position is recorded in the inherited m_StartLocalPos on every move.
        m_StartLocalPos = transform.localPosition;
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }

        base.OnCCDragEnd(eventData);
        if (InUsing)
        {
            StartCoroutine(Remove());
        }
        else
        {
            InUsing = true;
            OnDragEnd();
            StartCoroutine(PasteOn());
        }
    }

    IEnumerator WaitForRemve()
    {
        // The value is read before the bar is activated, so a hidden bar restarts from 0.
        SetProcessBarValue(GetProcessBarValue);
        m_ProcessImage.gameObject.SetActive(true);
        canDrag = false;
        while (GetProcessBarValue < 1)
        {
            float pAmount = GetProcessBarValue + Time.deltaTime * processSpeed;
            pAmount = Mathf.Clamp(pAmount, 0, 1);
            SetProcessBarValue(pAmount);
            yield return new WaitForEndOfFrame();
        }
        canDrag = true;

        m_ProcessImage.gameObject.SetActive(false);

        // The blink never ends on its own. It runs until OnCCDragStart stops m_WaitCoroutine or
        // this object is destroyed.
        while (true)
        {
            var isActive = m_Icon.gameObject.activeSelf;
            m_Icon.gameObject.SetActive(!isActive);
            yield return new WaitForSeconds(0.5f);
        }

    }

    private IEnumerator MoveTo(Vector3 pos,Vector3 scale)
    {
        // Tweens still running on this object are cancelled so they don't fight the new move.
        LeanTween.cancel(gameObject);
        // The duration scales with distance. For example, 500 units at speed 1 gives 500 × 0.001 /
        // 1 = 0.5 seconds.
        var moveTime = Vector3.Distance(transform.localPosition, pos) * 0.001f / speed;
        LeanTween.moveLocal(gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(gameObject, scale, moveTime).setEase(LeanTweenType.easeOutQuad);
        yield return new WaitForSeconds(moveTime);
    }

    private IEnumerator PasteOn()
    {
        ZenmeNia.TallenorAudio.PlaySound(TallenorAudioID.Spa_NosestripUp, false);
        transform.SetParent(m_PlantControl.transform.parent);
        yield return StartCoroutine(MoveTo(EndPos, Vector3.one));
        OnMoveEnd(this, true);
    }

    private IEnumerator Remove()
    {

        SpaData.CharacterControl.PlayFaceEffect();
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.CharacterControl.spaAnimtion.SwitchAnimation();
        // m_DragRoot is now the tray slot given to PrepareRemove, so the strip settles at that
        // slot's origin.
        transform.SetParent(m_DragRoot);
        transform.localScale = Vector3.one * 0.5f;
        yield return StartCoroutine(MoveTo(Vector3.zero, Vector3.one * 0.9f));
        OnMoveEnd(this, false);
    }

    public void PrepareRemove(Transform posTrans)
    {
        // The drag root is replaced, so later drags also lift the icon under this tray slot.
        m_DragRoot = posTrans;
        m_WaitCoroutine = StartCoroutine(WaitForRemve());
    }

    private void SetProcessBarValue(float pValue)
    {
        m_ProcessImage.fillAmount = pValue;
    }
}
