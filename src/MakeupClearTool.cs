/*
 * Static helpers that scan the MakeupClearColliderTag components that CCCollider.GetComponents
 * returns for the main camera and a screen point. IsTouchCollider uses the current mouse position
 * and reports whether any of them carries the given tag. GetTouchClearTag takes an explicit point
 * and returns the first match, or null when nothing matches.
 */
using UnityEngine;


    public class MakeupClearTool : MonoBehaviour
    {
        public static bool IsTouchCollider(MakeupClearTag tag)
        {
            var list = CCCollider.GetComponents<MakeupClearColliderTag>(Camera.main, Input.mousePosition);
            for (var i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                if (item.tag == tag)
                {
                    return true;
                }
            }
            return false;
        }

        public static MakeupClearColliderTag GetTouchClearTag(MakeupClearTag tag, Vector3 pos)
        {
            var list = CCCollider.GetComponents<MakeupClearColliderTag>(Camera.main, pos);
            for (var i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                if (item.tag == tag)
                {
                    return item;
                }
            }
            return null;
        }
    }
