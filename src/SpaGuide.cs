/*
 * Switches guide icons on or off by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaGuide:MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_Icons;

    /// <summary>
    /// All icons are switched on, then those whose indices appear in the list are switched off. A
    /// null list changes nothing. Each index must be within m_Icons, or the List indexer throws.
    /// </summary>
    public void InitState(List<int> list)
    {
        if (list == null)
        {
            return;
        }

        foreach (var icon in m_Icons)
        {
            icon.SetActive(true);
        }

        foreach (var index in list)
        {
            m_Icons[index].SetActive(false);
        }
    }

}
