/*
 * Runs the mask step's cucumber phase. Child paste buttons report pastes and removals through
 * callbacks that raise or lower a counter. Once the cleanser positions are empty and two cucumbers
 * are on, the plant is hidden and a tray is spawned. After the tray's show callback runs, each
 * cucumber is sent toward its tray slot. When the counter drops back to zero, the tray is hidden
 * and destroyed, the nozzle appears, and the shared drag and mask flags are reset.
 */
using UnityEngine;

public class SpaMaskControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CucumberParent;
    [SerializeField]
    private GameObject m_MaskParent;
    private SpaPlantControl m_PlantControl;
    [SerializeField]
    private SpaTrayView m_TrayPrefab;
    private SpaTrayView m_Tray;
    private SpaPasteButton[] m_Cucumbers;
    private bool m_finisehd;
    private int m_Cucumbercount;

    private void Start()
    {
        m_PlantControl = GetComponentInParent<SpaPlantControl>();
        m_Cucumbers = GetComponentsInChildren<SpaPasteButton>();
        // The callbacks are assigned, not added, so any handler set earlier on these buttons is
        // replaced.
        foreach (var spaPasteButton in m_Cucumbers)
        {
            spaPasteButton.onPasteFinished = (button) =>
            {
                AddCucumber();
                CheckFaceFinished();
            };

            spaPasteButton.onRemoveFinished = (button) =>
            {
                RemoveCucumber();
                // The counter can only reach zero again after both cucumbers were pasted and then
                // removed.
                if (IsCucumberRemoveFinished())
                {
                    ShowNozzel();
                    SpaData.Instance.isPasteMask = false;
                    SpaData.Instance.canDrag = true;
                    SpaData.CharacterControl.SetEyeOpenEnable(true);
                }
            };
        }
    }

    /// <summary>
    /// The tray and cucumbers are destroyed explicitly, along with this object, and the null checks
    /// skip anything already gone.
    /// </summary>
    private void OnDestroy()
    {
        if (m_Tray != null)
        {
            Destroy(m_Tray.gameObject);
            m_Tray = null;
        }

        if (m_Cucumbers != null)
        {
            foreach (var spaPasteButton in m_Cucumbers)
            {
                if (spaPasteButton != null)
                {
                    Destroy(spaPasteButton.gameObject);
                }
            }
            m_Cucumbers = null;
        }
    }

    public void ShowNozzel()
    {
        if (m_Tray != null)
        {
            // The callback reads m_Tray when the hide finishes, so the tray is destroyed only
            // after its hide animation.
            m_Tray.Hide(() =>
            {
                Destroy(m_Tray.gameObject);
                m_Tray = null;
            });
        }

        m_PlantControl.nozzle.Show();
    }

    public void CheckFaceFinished()
    {
        if (!SpaData.Instance.IsCleaserFinished())
        {
            return;
        }

        if (!IsCucumberAddFinished())
        {
            return;
        }
        // This latch keeps a later paste callback from spawning a second tray.
        if (m_finisehd)
        {
            return;
        }

        m_finisehd = true;
        m_PlantControl.Hide();
        var go = GameObject.Instantiate(m_TrayPrefab.gameObject);
        // Passing false keeps the prefab's local layout under the plant's parent.
        go.transform.SetParent(m_PlantControl.transform.parent, false);
        m_Tray = go.GetComponent<SpaTrayView>();
        m_Tray.Show(() =>
        {
            // Cucumber i is paired with tray slot i, so the tray needs at least as many slots as
            // there are cucumbers.
            for (int i = 0; i < m_Cucumbers.Length; i++)
            {
                m_Cucumbers[i].PrepareRemove(m_Tray.GetIconPosTrans(i));
            }
        });
    }

    private void AddCucumber()
    {
        m_Cucumbercount++;
    }

    private void RemoveCucumber()
    {
        m_Cucumbercount--;
    }

    private bool IsCucumberAddFinished()
    {
        return m_Cucumbercount >= 2;
    }

    private bool IsCucumberRemoveFinished()
    {
        return m_Cucumbercount <= 0;
    }

    public void HideMask()
    {
        m_MaskParent.gameObject.SetActive(false);
        m_MaskParent.transform.SetLocal_X(0);
    }

    public void HideCucumber()
    {
        m_CucumberParent.gameObject.SetActive(false);
    }
}
