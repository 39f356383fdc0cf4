/*
 * Coordinates the nose strip step. A guide object blinks until the first strip is released. Each
 * strip's callbacks are then routed here: a finished paste spawns a tray and hands its first slot
 * to the strip, and a finished removal hides the tray before dispatching the step's next signal.
 * Both cases erase the nose strip textures on the character.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaNosestripControl : MonoBehaviour
{
    public GameObject m_Guide;
    private Coroutine m_GuideCoroutine;
    private List<SpaNosestripButton> buttons;
    private SpaPlantControl m_PlantControl;

    [SerializeField]
    private SpaTrayView m_TrayPrefab;
    private SpaTrayView m_Tray;

    private void Start()
    {
        buttons = new List<SpaNosestripButton>(GetComponentsInChildren<SpaNosestripButton>());
        foreach (var spaNosestripButton in buttons)
        {
            // This replaces the no-op defaults declared on the button.
            spaNosestripButton.OnDragEnd = HidePlant;
            spaNosestripButton.OnMoveEnd = OnMoveEnd;
        }

        m_GuideCoroutine = StartCoroutine(ShowGuide());
        m_PlantControl = GetComponentInParent<SpaPlantControl>();
    }

    private void OnDestroy()
    {
        if (m_Tray != null)
        {
            Destroy(m_Tray.gameObject);
            m_Tray = null;
        }

        if (buttons != null)
        {
            foreach (var spaNosestripButton in buttons)
            {
                if (spaNosestripButton != null)
                {
                    Destroy(spaNosestripButton.gameObject);
                }
            }
            buttons = null;
        }

    }
    private void HidePlant()
    {
        m_PlantControl.Hide();
        StopsGuide();
    }

    private void OnMoveEnd(SpaNosestripButton dragButton,bool inUsing)
    {
        // Every strip is given slot 0 of a newly spawned tray.
        if (inUsing)
        {
            var go = GameObject.Instantiate(m_TrayPrefab.gameObject);
            go.transform.SetParent(m_PlantControl.transform.parent,false);
            m_Tray = go.GetComponent<SpaTrayView>();
            m_Tray.Show(null);
            dragButton.PrepareRemove(m_Tray.GetIconPosTrans(0));
        }
        else if (m_Tray != null)
        {
            // The next step is dispatched only after the hide finishes. Without a tray, no signal
            // is sent.
            m_Tray.Hide(()=>
                {
                    dragButton.m_NextSingal.Dispatch(SpaCategory.Nosestrip);
                });     
        }

        SpaData.CharacterControl.EraseTextures(SpaCategory.Nosestrip);
    }

    private System.Collections.IEnumerator ShowGuide()
    {
        while (true)
        {
            m_Guide.SetActive(!m_Guide.activeSelf);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Clearing the handle means a repeated call only hides the guide again.
    /// </summary>
    public void StopsGuide()
    {
        m_Guide.SetActive(false);
        if (m_GuideCoroutine != null)
        {
            StopCoroutine(m_GuideCoroutine);
            m_GuideCoroutine = null;
        }

    }
}
