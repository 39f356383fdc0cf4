/*
 * Fades dye-water meshes out by number. Awake maps keys 1 to 10 to one renderer each, s16 through
 * s25. Init sets every mapped material's _Color to opaque white. HideByIndex turns a step index
 * into one or more keys, and Hide tweens each renderer for a key to transparent over one second.
 * When the first renderer's tween for a key ends, ClearWaterComplete writes the alpha-zero colour
 * into every material for that key, so the faded state stays on the material.
 */
using UnityEngine;
using System.Collections.Generic;
public class HairSalonDyeWaterHideControl : MonoBehaviour
{
    public SkinnedMeshRenderer s16;
    public SkinnedMeshRenderer s17;
    public SkinnedMeshRenderer s18;  
    public SkinnedMeshRenderer s19;
    public SkinnedMeshRenderer s20;
    public SkinnedMeshRenderer s21;
    public SkinnedMeshRenderer s22;
    public SkinnedMeshRenderer s23;
    public SkinnedMeshRenderer s24;
    public SkinnedMeshRenderer s25;
    private Dictionary<int, List<SkinnedMeshRenderer>> m_Dict = new Dictionary<int, List<SkinnedMeshRenderer>>();
    void Awake()
    {
        m_Dict.Add(1, new List<SkinnedMeshRenderer> { s16 });
        m_Dict.Add(2, new List<SkinnedMeshRenderer> { s17 });
        m_Dict.Add(3, new List<SkinnedMeshRenderer> { s18});
        m_Dict.Add(4, new List<SkinnedMeshRenderer> { s19 });
        m_Dict.Add(5, new List<SkinnedMeshRenderer> { s20 });
        m_Dict.Add(6, new List<SkinnedMeshRenderer> { s21});
        m_Dict.Add(7, new List<SkinnedMeshRenderer> { s22 });
        m_Dict.Add(8, new List<SkinnedMeshRenderer> { s23 });
        m_Dict.Add(9, new List<SkinnedMeshRenderer> { s24});
        m_Dict.Add(10, new List<SkinnedMeshRenderer> { s25 });
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Color color = Color.white;
        foreach (List<SkinnedMeshRenderer> item in m_Dict.Values)
        {
            foreach (SkinnedMeshRenderer item2 in item)
                item2.material.SetColor("_Color", color);
        }
    }
    public void HideByIndex(int index)
    {
        // Index 8 hides key 10 (s25), and index 7 hides keys 7, 8 and 9 together. Any other index
        // hides the key with the same number, so an index outside 1 to 10 throws
        // KeyNotFoundException in Hide.
        if (index == 8)
        {
            Hide(10);
        }
        else if (index == 7)
        {
            Hide(7);
            Hide(8);
            Hide(9);
        }
        else Hide(index);
    }
    private void Hide(int index)
    {
        List<SkinnedMeshRenderer> list = m_Dict[index];
        SkinnedMeshRenderer sender = list[0];
        Color start = Color.white;
        Color end = Color.white;
        end.a = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // Only the first renderer's tween carries the completion callback, with the key as its
            // parameter, so the callback runs once per key however many renderers the list holds.
            if (i == 0)
            {
                //回调
                LeanTween.color(sender.gameObject, end, 1f).setOnComplete(ClearWaterComplete).setOnCompleteParam(index);
            }
            else LeanTween.color(list[i].gameObject, end, 1f); ;
        }
    }
    /// <summary>
    /// 清除水后的回调
    /// </summary>
    void ClearWaterComplete(object obj)
    {
        // The key comes back boxed from setOnCompleteParam and is unboxed here.
        int index = (int)obj;
        Color zero = Color.white;
        zero.a = 0;
        List<SkinnedMeshRenderer> list = m_Dict[index];
        for (int i = 0; i < list.Count; i++)
            list[i].material.color = zero;
    }
    void OnDestroy()
    {
        if (m_Dict != null)
        {
            m_Dict.Clear();
            m_Dict = null;
        }
    }
}
