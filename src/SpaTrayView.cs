/*
 * Slides a tool tray between its start, target and end positions and gives access to the anchor
 * transforms where tool icons sit. Show first snaps to the start position and then tweens to the
 * target, while Hide tweens from wherever the tray is. Both go through one coroutine, which
 * cancels earlier tweens, scales the move time by distance and runs an optional callback once the
 * time has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

/// <summary>
/// 托盘View
/// </summary>
public class SpaTrayView : MonoBehaviour
{
    [SerializeField] Vector3 m_StartPos;
    [SerializeField] Vector3 m_EndPos;

    [SerializeField] Vector3 m_TartetPos;

    /// <summary>
    /// 工具图标位置
    /// </summary>
    [SerializeField] Transform[] m_IconPosTranses;



    /// <summary>
    /// 显示托盘
    /// </summary>
    /// <param name="endAction">移动后执行的回调</param>
    public void Show(Action endAction = null)
    {
        // Snapping first makes every Show play the full slide, even if the tray was mid-move or
        // already visible.
        this.transform.localPosition = m_StartPos;
        StartCoroutine(MoveTo(m_TartetPos, endAction));
    }

    /// <summary>
    /// 隐藏托盘
    /// </summary>
    /// <param name="endAction">移动后执行的回调</param>
    public void Hide(Action endAction = null)
    {
        StartCoroutine(MoveTo(m_EndPos, endAction));
    }

    /// <summary>
    /// 移动托盘
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="endAction"></param>
    /// <returns></returns>
    IEnumerator MoveTo(Vector3 pos, Action endAction)
    {
        // Cancelling first lets a Hide interrupt a running Show, and the reverse, instead of two
        // tweens fighting over the position.
        LeanTween.cancel(this.gameObject);
        // The time scales with distance at half a second per 768 units: a 768-unit move takes 0.5
        // s, 384 units take 0.25 s, and a zero-length move calls back at once.
        var moveTime = 0.5f * Vector3.Distance(this.transform.localPosition, pos) / 768f;
        LeanTween.moveLocal(this.gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);
        // The callback timing comes from the wait, not from the tween's own completion.
        yield return new WaitForSeconds(moveTime);
        if (endAction != null)
        {
            endAction.Invoke();
        }
    }



    /// <summary>
    /// Returns null for any index outside the array instead of throwing, so callers must check the
    /// result.
    /// </summary>
    public Transform GetIconPosTrans(int index)
    {
        if (index >= 0 && index < m_IconPosTranses.Length)
        {
            return m_IconPosTranses[index];
        }
        return null;
    }

}
