/*
 * Applies an accessory while it is dragged: each move looks up the collider of this item's
 * category under the pointer. If that nail doesn't already show this texture index, the index is
 * recorded on the tag and on the nail display, and a particle plays.
 */
using UnityEngine;
using UnityEngine.UI;

using ZenmeNia;

namespace Game
{
    /// <summary>
    /// 首饰
    /// </summary>
    public class NailAccessoryButton : NailItemButton
    {
        [SerializeField]
        private Image m_Icon;

        protected override void Init()
        {
            base.Init();

            TallenorSprite.SetSprite(m_Icon, m_Data.GetIconPath());
        }

        protected override void OnItemDragStart()
        {
            
            base.OnItemDragStart();

            // Unpurchased: run the button state's Work and end the drag.
            if (!m_ButtonState.IsPurchased)
            {
                m_ButtonState.Work();

                OnCCDragEnd(null);
            }
        }

        protected override void OnItemDragMove()
        {
            base.OnItemDragMove();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, Input.mousePosition);

            if (colliderTag == null)
            {
                return;
            }

            // A matching index means the accessory is already there, so returning skips repeat
            // work on every frame.
            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            m_IsUsed = true;

            colliderTag.texture_index = m_Data.texture_index;

            m_NailControl.SetAccessory(colliderTag.index, m_Data.texture_index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_002);
        }

    }
}
