/*
 * Blinks a hint object for a makeup category. PlayPosGuide first stops any running hint, then
 * picks the target for the category and starts Play. Painting uses m_Patting1 for index 0 and
 * m_Patting for any other index, Eyecolor shares the eye shadow hint, and both lip categories
 * share the lip hint. Play toggles the target six times, half a second apart, then hides it. Stop
 * halts the coroutines and hides the current target.
 */
using System.Collections;
using UnityEngine;
using ZenmeNia;


    public class MakeupGuideControl:MonoBehaviour
    {
        [SerializeField]
        private GameObject m_EyeShadow;
        [SerializeField]
        private GameObject m_EyeLine;
        [SerializeField]
        private GameObject m_EyeLash;
        [SerializeField]
        private GameObject m_Lip;
        [SerializeField]
        private GameObject m_Cheek;
        [SerializeField]
        private GameObject m_Patting;
        [SerializeField]
        private GameObject m_Patting1;
        [SerializeField]
        private GameObject m_EyeBrow;

        private GameObject m_GuideTarget;

        public void PlayPosGuide(TallenorMakeupCategory category, int index = -1)
        {
            Stop();
            switch (category)
            {
                case TallenorMakeupCategory.Painting:
                    if (index == 0)
                    {
                        m_GuideTarget = m_Patting1;
                    }
                    else
                    {
                        m_GuideTarget = m_Patting;
                    }
                    break;
                case TallenorMakeupCategory.Cheek:
                    m_GuideTarget = m_Cheek;
                    break;
                case TallenorMakeupCategory.Eyelash:
                    m_GuideTarget = m_EyeLash;
                    break;
                case TallenorMakeupCategory.Eyeline:
                    m_GuideTarget = m_EyeLine;
                    break;
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Eyeshadow:
                    m_GuideTarget = m_EyeShadow;
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    m_GuideTarget = m_Lip;
                    break;
                case TallenorMakeupCategory.Eyebrow:
                    m_GuideTarget = m_EyeBrow;
                    break;
                // Other categories keep whichever target was set before.
                default:
                    break;
            }
            StartCoroutine(Play());
        }

        private IEnumerator Play()
        {
            // If the target starts hidden, it shows at 0.5 s, 1.5 s and 2.5 s, and the last line
            // leaves it hidden after 3 s.
            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(0.5f);
                m_GuideTarget.SetActive(!m_GuideTarget.activeSelf);
            }
            m_GuideTarget.SetActive(false);
        }

        public void Stop()
        {
            // This stops every coroutine on this component, not just Play.
            StopAllCoroutines();
            if(m_GuideTarget != null)
            {
                m_GuideTarget.SetActive(false);
            }
        }
    }
