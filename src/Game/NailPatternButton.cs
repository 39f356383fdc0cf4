/*
 * Pattern item button: on a purchased drag its icon shifts to m_IconPos. Each move applies the
 * pattern to the nail under m_IconPos unless that nail already shows this texture index, then
 * plays a particle. Drag end returns the icon to its origin.
 */
using UnityEngine;
using UnityEngine.UI;

using ZenmeNia;

namespace Game
{
    /// <summary>
    /// 图案
    /// </summary>
    public class NailPatternButton : NailItemButton
    {
        [SerializeField]
        private Image m_Icon;
        [SerializeField]
        private Transform m_IconPos;

        protected override void Init()
        {
            base.Init();

            TallenorSprite.SetSprite(m_Icon, m_Data.GetIconPath());
        }

        protected override void OnItemDragStart()
        {
            base.OnItemDragStart();

            // Unpurchased items run the button state's Work, end the drag and return before the
            // icon is moved.
            if (!m_ButtonState.IsPurchased)
            {
                m_ButtonState.Work();

                OnCCDragEnd(null);

                return;
            }

            m_Icon.transform.localPosition = m_IconPos.localPosition;
        }

        protected override void OnItemDragMove()
        {
            base.OnItemDragMove();

            // Hit-testing uses m_IconPos rather than the raw pointer, so the spot under the offset
            // icon decides which nail is hit.
            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category,
                m_IconPos.position.GetUIToScreenPos());

            if (colliderTag == null)
            {
                return;
            }

            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            m_IsUsed = true;

            colliderTag.texture_index = m_Data.texture_index;

            m_NailControl.SetPattern(colliderTag.index, m_Data.texture_index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_001);
        }

        protected override void OnItemDragEnd()
        {
            base.OnItemDragEnd();

            m_Icon.transform.localPosition = Vector3.zero;
        }
    }
}
