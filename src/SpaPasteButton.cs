/*
 * A draggable sticker icon that the player drops onto the face, where it glides to a nearby spot
 * from SpaData, or sends back to a tray after PrepareRemove has armed it for removal. A private
 * Status field drives it: pointer-up runs the Paste or Remove coroutine depending on the status,
 * and both set Freeze first so input is ignored while the icon moves. Freeze is left in place when
 * either coroutine finishes, and only PrepareRemove moves the status out of it. Callers learn of
 * completion through the onPasteFinished and onRemoveFinished callbacks.
 */
using UnityEngine;
using System.Collections;

public class SpaPasteButton : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
   
    [SerializeField]
    private UnityEngine.UI.Image m_IconImage;

    [SerializeField]
    private float m_TargetScale = 1f;

    [SerializeField]
    private float m_TrayScale = 0.6f;

    [SerializeField]
    private float m_DragScale = 1.1f;

    [SerializeField]
    private float m_AutoMoveSpeed = 1f;

    /// <summary>
    /// Found with GetComponentInParent in Start, so the button must sit under a SpaPlantControl
    /// when Start runs. Its parent becomes the icon's parent once pasting ends.
    /// </summary>
    private SpaPlantControl m_PlantControl;

    /// <summary>
    /// Parent captured at Start. Paste re-parents back to it before it reads localPosition, so the
    /// nearby-position lookup and the tween both work in this parent's space.
    /// </summary>
    private UnityEngine.Transform m_OriginParent;

    private UnityEngine.Transform m_TrayPosTrans;


    public System.Action<SpaPasteButton> onPasteFinished;

    public System.Action<SpaPasteButton> onRemoveFinished;

    

    /// <summary>
    /// The blinking coroutine started by PrepareRemove. Remove stops it and clears it.
    /// </summary>
    private UnityEngine.Coroutine m_WaitCoroutine;



    private enum Status
    {
        Paste,
        Remove,
        Freeze,
    }

    private Status m_Status;



    void Start()
    {
        m_Status = Status.Paste;
        m_OriginParent = transform.parent;
        m_PlantControl = GetComponentInParent<SpaPlantControl>();
    }


    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CanTouch)
            return;


        transform.localScale = UnityEngine.Vector3.one * m_DragScale;
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.CharacterControl.FaceToCamera();

        // Neither flag is reset by this class.
        SpaData.Instance.canDrag = false;
        SpaData.Instance.isPasteMask = true;
    }


    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CanTouch)
            return;
    

        switch (m_Status)
        {
            case Status.Paste:
                StartCoroutine(Paste());
                break;
            case Status.Remove:
                StartCoroutine(Remove());
                break;
        }
    }


    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CanTouch)
            return;

        transform.position = CCTool.GetScreenToUIWorldPos(eventData.position);

      }


    bool CanTouch{
        get{ return m_Status != Status.Freeze; }
    }

    IEnumerator MoveIconTo(UnityEngine.Vector3 pos)
    {
        // Cancels any tween already running on this object so two tweens don't fight over the
        // position.
        LeanTween.cancel(gameObject);
        // Move time grows with distance: 500 local units at speed 1 gives 500 * 0.001 / 1 = 0.5
        // seconds.
        float moveTime = UnityEngine.Vector3.Distance(transform.localPosition, pos) * 0.001f / m_AutoMoveSpeed;
        LeanTween.moveLocal(gameObject, pos, moveTime).setEase(LeanTweenType.easeInOutQuad);
        // Waits for the tween's full duration, so callers that yield on this coroutine resume only
        // after the icon has arrived.
        yield return new WaitForSeconds(moveTime);
    }


    IEnumerator Paste()
    {
        m_Status = Status.Freeze;
        transform.SetParent(m_OriginParent);

        UnityEngine.Vector3 pos = SpaData.Instance.GetCucumberNearPos(transform.localPosition);
        yield return StartCoroutine(MoveIconTo(pos));

        // SetParent keeps the world position, so the icon stays where it landed and only its owner
        // changes.
        transform.SetParent(m_PlantControl.transform.parent); 
        transform.localScale = UnityEngine.Vector3.one * m_TargetScale;

        if (onPasteFinished != null)
            onPasteFinished.Invoke(this);
    }

    IEnumerator Remove()
    {

        // Stops the blink and turns the image back on, because the blink could have stopped on a
        // frame where the icon was hidden.
        if (m_Status == Status.Remove && m_WaitCoroutine != null)
        {
            StopCoroutine(m_WaitCoroutine);
            m_WaitCoroutine = null;
            m_IconImage.enabled = true;
        }

        m_Status = Status.Freeze;


        transform.SetParent(m_TrayPosTrans);

        // Local zero under the tray transform means the icon slides to the tray slot's own
        // position.
        yield return StartCoroutine(MoveIconTo(UnityEngine.Vector3.zero));


        transform.localScale = UnityEngine.Vector3.one * m_TrayScale;

        if (onRemoveFinished != null)
            onRemoveFinished.Invoke(this);


    }





    /// <summary>
    /// Arms the icon for removal. It stores the tray slot and starts blinking, so the next
    /// pointer-up sends the icon back instead of pasting it.
    /// </summary>
    public void PrepareRemove(UnityEngine.Transform posTrans)
    {
        m_TrayPosTrans = posTrans;
        m_Status = Status.Remove;
        m_WaitCoroutine = StartCoroutine(PromptForRemove());
    }


    /// <summary>
    /// Waits half a second, then toggles the image every 0.5 seconds with no end, until Remove
    /// stops it.
    /// </summary>
    IEnumerator PromptForRemove()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            m_IconImage.enabled = !m_IconImage.enabled;

            yield return new WaitForSeconds(0.5f);
        }
    }



}
