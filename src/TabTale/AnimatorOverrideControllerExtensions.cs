/*
 * Reads an override controller's clip pairs, either as text with one line per pair or as a lazy
 * sequence of only the pairs that swap in a different clip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TabTale
{
    public static class AnimatorOverrideControllerExtensions
    {
        public static string GetDump(this AnimatorOverrideController _this)
        {
            string result = string.Empty;

            foreach (AnimationClipPair pair in _this.clips)
            {
                // Absent clips print as null, e.g. Walk => null.
                string originalClipDump = pair.originalClip != null ? pair.originalClip.name : "null";
                string overrideClipDump = pair.overrideClip != null ? pair.overrideClip.name : "null";
                result += string.Format("{0} => {1}\n", originalClipDump, overrideClipDump);
            }
            return result;
        }

        public static IEnumerable<AnimationClipPair> GetActivePairs(this AnimatorOverrideController _this)
        {
            // Because this is an iterator, clips is read only when the result is enumerated.
            foreach (AnimationClipPair pair in _this.clips)
            {
                // Pairs that map a clip to itself or to no clip are skipped.
                if (pair.originalClip != pair.overrideClip && pair.overrideClip != null)
                {
                    yield return pair;
                }
            }
        }
    }
}
