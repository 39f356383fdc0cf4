/*
 * Places on-screen guides for the nail scene, of two kinds: circles drawn over the nail colliders
 * for each category, and a finger gesture from a start point to a fixed anchor for that category.
 * InitGuide must run first, because the lazy Init*Guide helpers and InitAccessoryPosition read
 * colliders through the stored NailColliderControl. Ring and shape circles are created on first
 * show and kept in lists that later shows and hides reuse. Stop clears every guide at once.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

public class NailGuideControl :MonoBehaviour {

    List<CCGuideCircle> m_RingGuide;
    List<CCGuideCircle> m_ShapeGuide;
    public CCGuideCircle m_AccessoryGuide;
    NailColliderControl m_ColliderControl;
    [SerializeField]
    private Transform m_ShapePos;
    [SerializeField]
    private Transform m_RingPos;
    [SerializeField]
    private Transform m_AccessoryPos;
    [SerializeField]
    CCGuideManager m_GuideManager;
    /// <summary>
    /// Stores the collider source used by every later guide lookup and turns off the accessory
    /// circle's arrow.
    /// </summary>
    public void InitGuide(NailColliderControl colliderControl) {
        m_ColliderControl = colliderControl;
        m_AccessoryGuide.SetArrowEnable(false);
    }
    /// <summary>
    /// Builds the ring circles once. Later calls return at once, so the circles keep the positions
    /// they were given at creation.
    /// </summary>
    private void InitRingGuide() {
        if (m_RingGuide != null)
            return;
        m_RingGuide = new List<CCGuideCircle>();
        List<NailItemTag> list = m_ColliderControl.GetColliderList(NailCategory.Ring);
        foreach (NailItemTag item in list) {
            CCGuideCircle guide = CreateGuide(item.transform.position);
            guide.SetArrowEnable(false);
            m_RingGuide.Add(guide);

        }
    }
    private void InitShapeGuide() {
        List<NailItemTag> list = m_ColliderControl.GetColliderList(NailCategory.Shape);
        // Unlike rings, existing shape circles are moved to the colliders' current positions on
        // every call. This indexes both lists together, so it needs the collider list to be no
        // longer than when the circles were built.
        if (m_ShapeGuide != null) {
            for (int i = 0; i < list.Count; i++) {
                m_ShapeGuide[i].SetTipPosition(CCTool.GetSceneToUIWorldPos(list[i].transform.position), GuideArrowType.Up);
            }
            return;
        }
        m_ShapeGuide = new List<CCGuideCircle>();
        foreach (NailItemTag item in list) {
            CCGuideCircle guide = CreateGuide(item.transform.position);
            m_ShapeGuide.Add(guide);
        }
    }
    /// <summary>
    /// Spawns a "nail_guide" under this transform, resets its scale to one, and points its tip at
    /// the scene position converted to UI world space.
    /// </summary>
    private CCGuideCircle CreateGuide(Vector3 position) {
        GameObject guide = TallenorLoad.Instantiate("nail_guide", transform, TallenorLoad.TransStayOption.Non);
        guide.transform.localScale = Vector3.one;
        CCGuideCircle guidecircle = guide.GetComponent<CCGuideCircle>();
        guidecircle.SetTipPosition(CCTool.GetSceneToUIWorldPos(position), GuideArrowType.Up);
        return guidecircle;
    }
    private void ShowRingGuide() {
        if (m_RingGuide == null)
            return;
        foreach (CCGuideCircle item in m_RingGuide) {
            item.ShowTip();
        }

    }
    public void HideRingGuide() {
        if (m_RingGuide == null)
            return;
        foreach (CCGuideCircle item in m_RingGuide) {
            item.HideTip();
        }
        
    }

    /// <summary>
    /// Shape circles show their arrows only when called from ShowStateGuide; ShowGuide passes
    /// false.
    /// </summary>
    private void ShowShapeGuide(bool arrowEnable) {
        if (m_ShapeGuide == null)
            return;
        foreach (CCGuideCircle item in m_ShapeGuide) {
            item.SetArrowEnable(arrowEnable);
            item.ShowTip();
        }
    }
    public void HideShapeGuide() {
        if (m_ShapeGuide == null)
            return;
        foreach (CCGuideCircle item in m_ShapeGuide) {
            item.HideTip();
        }       
        
    }
    /// <summary>
    /// Needs at least one Bracelets collider, since it reads element 0 without a check.
    /// </summary>
    public void InitAccessoryPosition() {
        Vector3 position = m_ColliderControl.GetColliderList(NailCategory.Bracelets)[0].transform.position;       
        m_AccessoryGuide.SetTipPosition(CCTool.GetSceneToUIWorldPos(position), GuideArrowType.Up);
    }
    private void ShowAccessoryGuide() {
        if (m_AccessoryGuide == null)
            return;
        m_AccessoryGuide.ShowTip();
        m_AccessoryGuide.transform.AddLocal(new Vector3(6,22,0));
    }
    private void HideAccessoryGuide() {
        if (m_AccessoryGuide == null)
            return;
        m_AccessoryGuide.HideTip();
    }

    /// <summary>
    /// Shows the shape circles with arrows, unlike the arrowless shape guide from ShowGuide.
    /// </summary>
    public void ShowStateGuide() {
        InitShapeGuide();
        ShowShapeGuide(true);
    }
    /// <summary>
    /// Bracelets and Ring have their own branches; every other category falls through to the shape
    /// circles.
    /// </summary>
    public void ShowGuide(NailCategory category) {
        switch (category) {
            case NailCategory.Bracelets:
                ShowAccessoryGuide();
                break;
            case NailCategory.Ring:
                InitRingGuide();
                ShowRingGuide();
                break;
            default:
                InitShapeGuide();
                ShowShapeGuide(false);
                break;
        }
    }
    public void HideGuide(NailCategory category) {
        switch (category) {
            case NailCategory.Bracelets:
                HideAccessoryGuide();
                break;
            case NailCategory.Ring:
                HideRingGuide();
                break;
            default:
                HideShapeGuide();
                break;
        }       


    }
    /// <summary>
    /// Shows the finger gesture from startpos to the anchor for the category. Shape, Polish and
    /// Pattern share the shape anchor, and any category not listed shows nothing.
    /// </summary>
    public void ShowCategoryGuide(NailCategory category, Vector3 startpos) {
        switch (category) {
            case NailCategory.Shape:
            case NailCategory.Polish:
            case NailCategory.Pattern:
                ShowShapeGuide(startpos);
                break;
            case NailCategory.Ring:
                ShowRingGuide(startpos);
                break;         
            case NailCategory.Bracelets:
                ShowAccessoryGuide(startpos);
                break;
        }
    }
    void ShowShapeGuide(Vector3 start_pos) {
        m_GuideManager.ShowFinger(start_pos, m_ShapePos.position);
    }
    void ShowRingGuide(Vector3 start_pos) {
        m_GuideManager.ShowFinger(start_pos, m_RingPos.position);
    }
    void ShowAccessoryGuide(Vector3 start_pos) {
        m_GuideManager.ShowFinger(start_pos, m_AccessoryPos.position);
    }
    /// <summary>
    /// Hides the finger and all three circle groups. Each hide returns quietly if its guides were
    /// never created.
    /// </summary>
    public void Stop() {
        m_GuideManager.Hide();
        HideShapeGuide();
        HideRingGuide();
        HideAccessoryGuide();
    }


}
