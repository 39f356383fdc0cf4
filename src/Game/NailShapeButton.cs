/*
 * Lets the player drag a shape icon onto a nail. A locked or unpurchased item runs its button
 * state's action instead and ends the drag straight away. Otherwise the icon moves to a marker
 * whose screen position picks a touched nail of the item's category. That nail then takes this
 * shape's texture once, followed by a star particle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class NailShapeButton : NailItemButton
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

            // 사용안하기, 사용 불가능 -> 무료 풀리면 보여지고 구매 시도하기
            if (m_ButtonState.IsLocked || !m_ButtonState.IsPurchased)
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
            NailItemTag collider = m_ColliderControl.GetTouchCollider(m_Data.category, CCTool.GetUIToScreenPos(m_IconPos.position));

            if (collider == null)
            {
                return;
            }

            // Skipping a nail that already has this shape keeps the shape and particle from
            // replaying on each move over it.
            if (collider.texture_index == m_Data.texture_index)
            {
                return;
            }

            m_IsUsed = true;

            // Updating the tag first makes the next move over this nail return early.
            collider.texture_index = m_Data.texture_index;
            m_NailControl.SetShape(collider.index, m_Data.texture_index, true);

            NailSceneManager.PlayParticle(collider.transform.position, "particle/Particle_nail_star_001");
        }

        protected override void OnItemDragEnd()
        {
            base.OnItemDragEnd();
            // Resets the icon to its resting place when the drag finishes.
            m_Icon.transform.localPosition = Vector3.zero;
        }
    }
}
