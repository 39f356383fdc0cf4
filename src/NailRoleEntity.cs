/*
 * Wraps a role for nail editing. Init sorts the role's active non-"basic" dress items: glove-layer
 * items are switched off and kept for restoring, and the rest go into a list that SetDressActive
 * toggles. Init also adds a body collider, and finds or creates a CCNailControl and sets it up.
 * Clear undoes these steps. The show animations play only after SetModified(true).
 */
using UnityEngine;
using System.Collections;
using Game;
using System.Collections.Generic;
using ZenmeNia;

public class NailRoleEntity {
    List<TallenorDressItemModelSet> m_DressList;
    List<TallenorDressItemModelSet> m_GloveList;
    TallenorRoleEntity m_Role;
    public CCNailControl NailControl {
        get {
            return m_NailControl;
        }
    }
    CCNailControl m_NailControl;
    public Collider collider;

    bool m_Modified = false;
    public int role_index;
    public ZenmeNia.TallenorRoleEntity role {
        get {
            return m_Role;
        }
    }
    public bool Modified {
        get {
            return m_Modified;
        }
    }

    public void Init(ZenmeNia.TallenorRoleEntity role, Transform braceletsColliderRoot) {
        m_Role = role;
        m_DressList = new List<TallenorDressItemModelSet>();
        m_GloveList = new List<TallenorDressItemModelSet>();
        List<TallenorDressItemModelSet> allitems = m_Role.Dress.GetAllDressItems();
        foreach (TallenorDressItemModelSet item in allitems) {
            // Only items that are active and whose holder's parent id is not "basic" are tracked.
            // Anything else is left untouched by SetDressActive and Clear.
            if (item.ItemHolder.ParentHolder.id != "basic" && item.IsActive) {
                if (item.ItemHolder.CoverLayer == TallenorDressCoverLayer.Top_Gloves) {                 
                    item.IsActive = false;
                    m_GloveList.Add(item);             
                } else {
                    m_DressList.Add(item);
                }
               
            }
        }
        // The capsule runs along y from 0.82 - 0.9 = -0.08 to 0.82 + 0.9 = 1.72, with radius 0.25.
        CapsuleCollider  col = m_Role.gameObject.AddComponent<CapsuleCollider>();
        col.center = new Vector3(0,0.82f,0);
        col.radius = 0.25f;
        col.height = 1.8f;
        collider = col;

        // Reuses a CCNailControl already under the role, or else creates a "nail_root" child to
        // hold one. The init calls follow, in the order shown.
        m_NailControl = m_Role.GetComponentInChildren<CCNailControl>();
        if (m_NailControl == null) {
            GameObject rootnail = new GameObject("nail_root");
            rootnail.transform.SetParent(m_Role.transform);
            m_NailControl = rootnail.AddComponent<CCNailControl>();
        }
        m_NailControl.InitCharacter(this);
        m_NailControl.InitCollider(m_Role.Animation.transform);
        m_NailControl.InitPaintDict();
        m_NailControl.ColliderControl.InitColliderDict(braceletsColliderRoot);

    }


    public void SetDressActive(bool active) {
        m_DressList.ForEach((item) => {
            item.IsActive = active;
            
        });
    }
    /// <summary>
    /// Reactivates every tracked dress and glove item, even ones hidden only by
    /// SetDressActive(false), then clears the nail data and removes the collider added in Init.
    /// </summary>
    public void Clear() {
        SetDressActive(true);
       foreach(TallenorDressItemModelSet item in m_GloveList){
            item.IsActive = true;
       }
        if (m_NailControl != null) {
            m_NailControl.ColliderControl.Clear();
            m_NailControl.ClearPaintData();
        }
        GameObject.Destroy(collider);
    }
    public void SetModified(bool modified) {
        m_Modified = modified;
    }
    /// <summary>
    /// Plays "show_start" once and then "show_loop", only for a modified role.
    /// </summary>
    public void PlayShow() {
        if (!m_Modified)
            return;
        m_Role.Animation.PlayList(
            new List<CCAnimationData> { 
                new CCAnimationData("show_start", string.Empty, WrapMode.Once),
                new CCAnimationData("show_loop", string.Empty, WrapMode.Loop),
            }
        );
    }
    public IEnumerator ShowNail() {
        m_Role.Animation.SetCrossEnable(true);
        yield return m_Role.Animation.StartPlay("show");
    }
    public void EndShow() {
        if (!m_Modified)
            return;

        m_Role.Animation.Play("show_end");
    }
}
