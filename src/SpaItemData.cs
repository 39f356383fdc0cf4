/*
 * Tracks which of a step's fixed face positions have been completed, storing each index at most
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaItemData
{
    public List<int> m_FinishedData = new List<int>();
    public List<Vector2> m_PosData;

    public SpaItemData(params Vector2[] array)
    {
        m_PosData = new List<Vector2>(array);
    }

    public void Clear()
    {
        m_FinishedData.Clear();
    }
    public bool IsFinished(int index)
    {
        return m_FinishedData.Contains(index);
    }

    public void AddFinished(int index)
    {
        if (m_FinishedData.Contains(index))
        {
            return;
        }
        m_FinishedData.Add(index);
    }

    /// <summary>
    /// For the two-position pouch, adding 0 and then 1 makes this true. Adding 0 twice does not.
    /// </summary>
    public bool IsAllFinished()
    {
        return m_FinishedData.Count == m_PosData.Count;
    }
}
