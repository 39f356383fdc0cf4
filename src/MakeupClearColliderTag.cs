/*
 * Component carrying a MakeupClearTag, which MakeupClearTool matches against components found
 * under a screen point.
 */
using UnityEngine;

    public class MakeupClearColliderTag:MonoBehaviour
    {
        public MakeupClearTag tag;
    }
