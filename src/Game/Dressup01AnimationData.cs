/*
 * Supplies a role's next animation clip in a fixed rhythm: one standby first, then a pose, then
 * two standbys before each later pose. Poses come from a two-entry list, and a pick never repeats
 * the previous one, so after the first random pose they alternate.
 */
using ZenmeNia;
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class Dressup01AnimationData : ISceneAnimationData 
    {
        private List<CCAnimationData> m_basicData;
        private List<CCAnimationData> m_PoseData;

        private int random_count = 1;
        private int oldIndex = -1;

        public Dressup01AnimationData()
        {
            m_basicData = new List<CCAnimationData>
            {
                TallenorRoot.GetInstance<TallenorDressupData>().CA_Dressup_01_Standby
            };

            m_PoseData = new List<CCAnimationData>
            {
                TallenorRoot.GetInstance<TallenorDressupData>().CA_Dressup_01_Pose2,
                TallenorRoot.GetInstance<TallenorDressupData>().CA_Dressup_01_Pose1,
            };
        }

        public CCAnimationData GetNextAnimData()
        {

            // random_count starts at 1, so call one returns standby (count 0) and call two returns
            // a pose and resets the count to 2.
            if (random_count <= 0)
            {
                random_count = 2;
                int tIndex = getRandomIndex();
                return m_PoseData[tIndex];
            }
            else
            {
                random_count--;
                int tIndex = UnityEngine.Random.Range(0, m_basicData.Count);
                return m_basicData[tIndex];
            }
        }

        /// <summary>
        /// Draws again recursively until the index differs from oldIndex, which requires at least
        /// two poses to finish.
        /// </summary>
        private int getRandomIndex()
        {
            int tIndex = UnityEngine.Random.Range(0, m_PoseData.Count);
            if (tIndex != oldIndex)
            {
                oldIndex = tIndex;
                return tIndex;
            }
            else
            {
                return getRandomIndex();
            }
        }
    }
}
