/*
 * Eraser tool button: while dragged, it picks a removal routine by the item's category and applies
 * it at the screen point under the brush transform m_PaintTrans. Shape, pattern, rhinestone, ring
 * and bracelet removal share one flow: find the collider tag at that point, skip it if it already
 * holds this tool's texture index, otherwise stamp the index, clear that nail layer and play a
 * particle. Polish and sticker go through a painting-style removal instead. The icon jumps to
 * m_DragPos when a drag starts and returns to m_DefaultPos after the move-back finishes.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// 工具
    /// </summary>
    public class NailClearButton : NailItemButton
    {
        /// <summary>
        /// 图标
        /// </summary>
        [SerializeField]
        private Transform m_Icon;

        /// <summary>
        /// 笔的位置
        /// </summary>
        [SerializeField]
        private Transform m_PaintTrans;

        [SerializeField]
        private Transform m_DragPos;

        /// <summary>
        /// Local position the icon is restored to once the move-back ends.
        /// </summary>
        [SerializeField]
        private Transform m_DefaultPos;

        protected override void OnStartDarg()
        {
            base.OnStartDarg();

            m_Icon.localPosition = m_DragPos.localPosition;
        }

        protected override void OnItemDragMove()
        {
            base.OnItemDragMove();

            // Polish and Sticker share one branch; any category not listed erases nothing.
            switch (m_Data.category)
            {
                case NailCategory.Shape:
                    RemoveShape();
                    break;
                case NailCategory.Polish:
                case NailCategory.Sticker:
                    RemovePolish();
                    break;
                case NailCategory.Pattern:
                    RemovePattern();
                    break;
                case NailCategory.Rhinestone:
                    RemoveRhinestone();
                    break;
                case NailCategory.Ring:
                    RemoveRing();
                    break;
                case NailCategory.Bracelets:
                    RemoveAccessory();
                    break;
                default:

                    break;
            }
        }

        protected override void OnMoveBackFinish()
        {
            base.OnMoveBackFinish();

            // Restored only after the base move-back completes, not at drag end.
            m_Icon.localPosition = m_DefaultPos.localPosition;
        }

        /// <summary>
        /// 擦除形状
        /// </summary>
        private void RemoveShape()
        {
            // The brush's world position is converted to screen space because the collider lookup
            // is given screen coordinates, the same kind of point Input.mousePosition supplies in
            // the accessory button.
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, position);

            if (colliderTag == null)
            {
                return;
            }

            // A tag already stamped with the eraser's index was cleared by this eraser and not
            // restyled since, so it is skipped to avoid re-clearing and replaying the particle
            // every frame.
            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            // Stamping the index first is what lets the check above skip this nail on later
            // frames.
            colliderTag.texture_index = m_Data.texture_index;

            // Unlike the other layers, shape is reset through SetShape with fixed arguments rather
            // than a remove call.
            m_NailControl.SetShape(colliderTag.index, 1, true);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_001);
        }

        /// <summary>
        /// 擦除油漆
        /// </summary>
        private void RemovePolish()
        {
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            // No tag bookkeeping here: RemovePolish takes the screen point, and its callback
            // receives a finger index, which is mapped to that finger's Shape collider to place
            // the particle.
            m_NailControl.RemovePolish(position, finger_index =>
            {

                NailItemTag shapeTag = m_ColliderControl.GetColliderTag(NailCategory.Shape, finger_index);

                NailSceneManager.PlayParticle(shapeTag.transform.position, PlayerKey.Nailsalon_Particle_001);

            });
        }

        /// <summary>
        /// 擦除图案
        /// </summary>
        private void RemovePattern()
        {
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, position);

            if (colliderTag == null)
            {
                return;
            }

            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            colliderTag.texture_index = m_Data.texture_index;

            // Pattern, rhinestone and ring each have a dedicated remove call keyed by the tag's
            // index.
            m_NailControl.RemovePattern(colliderTag.index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_001);
        }

        /// <summary>
        /// 擦除钻石
        /// </summary>
        private void RemoveRhinestone()
        {
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, position);

            if (colliderTag == null)
            {
                return;
            }

            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            colliderTag.texture_index = m_Data.texture_index;

            m_NailControl.RemoveRhinestone(colliderTag.index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_001);
        }

        /// <summary>
        /// 擦除戒指
        /// </summary>
        private void RemoveRing()
        {
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, position);

            if (colliderTag == null)
            {
                return;
            }

            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            colliderTag.texture_index = m_Data.texture_index;

            m_NailControl.RemoveRing(colliderTag.index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_001);
        }

        /// <summary>
        /// 擦除手镯
        /// </summary>
        public void RemoveAccessory()
        {
            Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

            NailItemTag colliderTag = m_ColliderControl.GetTouchCollider(m_Data.category, position);

            if (colliderTag == null)
            {
                return;
            }

            if (colliderTag.texture_index == m_Data.texture_index)
            {
                return;
            }

            colliderTag.texture_index = m_Data.texture_index;

            // Bracelet removal passes the tag's own category to the generic RemoveItem and uses
            // the second particle, like the accessory button.
            m_NailControl.RemoveItem(colliderTag.category, colliderTag.index);

            NailSceneManager.PlayParticle(colliderTag.transform.position, PlayerKey.Nailsalon_Particle_002);
        }


    }
}
