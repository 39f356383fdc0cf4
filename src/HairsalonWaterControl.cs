/*
 * Passes each foam and water action to every HairsalonWaterItem found among its children at Start.
 * When an item's water finishes clearing, it forwards that item's index to the role control's drop
 * water so the matching drop is hidden too.
 */
using System.Collections.Generic;
using UnityEngine;
public class HairsalonWaterControl : MonoBehaviour {

    List<HairsalonWaterItem> m_ItemList;
    HairSalonRoleControl m_RoleControl;

    /// <summary>
    /// Valid only after Start has built the list.
    /// </summary>
    public int Count
    {
        get
        {
            return m_ItemList.Count;
        }
    }

    void Start()
    {
        m_ItemList = new List<HairsalonWaterItem>();
        m_ItemList.AddRange(GetComponentsInChildren<HairsalonWaterItem>());
        m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
    }

    public void Init()
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.Init();
        }
    }

    public void ShowPao(Vector3 positon, int shampooId, System.Action onShow)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.ShowPaoHit(positon, shampooId, onShow);
        }
    }

    public void RemovePao(Vector3 positon, System.Action onClear)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.ClearPaoHit(positon, onClear);
        }
    }

    public void AddDropWater()
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.AddDropWater();
        }
    }

    public void StopWaterShake()
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            item.StopWaterShake();
        }
    }

    /// <summary>
    /// HeadWater must exist, so AddMoveWater on the role control has to run first. Each item
    /// reports -1 except on the call where its water clears.
    /// </summary>
    public void RemoveDropWater(Vector3 positon, System.Action onClear)
    {
        foreach (HairsalonWaterItem item in m_ItemList)
        {
            int index;
            item.ClearWaterHit(positon, out index, onClear);
            if(index != -1)
            {
                m_RoleControl.HeadWater.HideByIndex(index);
            }
        }
    }
}
