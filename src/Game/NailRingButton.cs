/*
 * Lets the player drag a ring icon onto a nail. On drag start, an unpurchased item runs its button
 * state's action and ends the drag at once; otherwise the icon jumps to a marker position. While
 * dragging, the marker's screen position picks a touched nail of the item's category, which takes
 * this ring's texture and plays a star particle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class NailRingButton : NailItemButton
    {
        [SerializeField]
        private Image m_Icon;

        [SerializeField]
        private Transform m_IconPos;

        protected override void Init()
        {
            base.Init();
            ZenmeNia.TallenorSprite.SetSprite(m_Icon, m_Data.GetIconPath(), true);
        }

        protected override void OnItemDragStart()
        {
            base.OnItemDragStart();

            // 사용안하기
            if (!m_ButtonState.IsPurchased)
            {
                m_ButtonState.Work();
                this.OnCCDragEnd(null);
            }
            else
            {
                m_Icon.transform.localPosition = m_IconPos.localPosition;
            }
        }

        protected override void OnItemDragMove()
        {
            base.OnItemDragMove();
            // The hit test uses the marker transform rather than the pointer, so the nail is
            // chosen where the icon is drawn.
            NailItemTag collider = m_ColliderControl.GetTouchCollider(m_Data.category, CCTool.GetUIToScreenPos(m_IconPos.position));

            if (collider == null)
            {
                return;
            }

            // Skipping a nail that already shows this texture stops the ring and particle from
            // being reapplied on every move over the same nail.
            if (collider.texture_index == m_Data.texture_index)
            {
                return;
            }

            m_IsUsed = true;

            // The tag's index is updated here so the check above returns early on the next move.
            collider.texture_index = m_Data.texture_index;
            m_NailControl.SetRing(collider.index, m_Data.texture_index);

            NailSceneManager.PlayParticle(collider.transform.position, "particle/Particle_nail_star_001");
        }

        protected override void OnItemDragEnd()
        {
            base.OnItemDragEnd();
            // Puts the icon back at its resting place, including after a refused drag.
            m_Icon.transform.localPosition = Vector3.zero;
        }
    }
}
