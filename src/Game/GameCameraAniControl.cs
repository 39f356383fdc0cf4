/*
 * Drives the main camera along a clip by sampling it step by step. A coroutine samples one
 * 30-per-second step each frame onto this object, aims the move transform at the look transform
 * and copies that pose onto the main camera. PlayAnimation restarts the run and Stop ends it.
 */
namespace Game
{
    using UnityEngine;
    using System.Collections;

    public class GameCameraAniControl : MonoBehaviour
    {
        [SerializeField]
        private Transform m_MoveTrans;
        [SerializeField]
        private Transform m_LookTrans;

        /// <summary>
        /// Length of the default clip, read in Start; it stays 0 until then.
        /// </summary>
        public float Length { get { return m_length; } }

        private float m_length = 0;

        void Start()
        {
            m_length = GetComponent<Animation>().clip.length;
        }

        private Coroutine m_PlayCoroutine;
        public void PlayAnimation()
        {
            if (m_PlayCoroutine != null)
                StopCoroutine(m_PlayCoroutine);
            m_PlayCoroutine = StartCoroutine(Play());
        }

        public IEnumerator Play(string aniName = "")
        {
            var ani = GetComponent<Animation>();
            AnimationClip clip;
            if (aniName == string.Empty)
            {
                clip = ani.clip;
            }
            else
            {
                clip = ani.GetClip(aniName);
            }

            if (clip == null)
            {
                yield break;
            }

            float length = CCTool.GetAnimLength(gameObject, clip.name); 

            // Steps run at 30 per second of clip, truncated: a 2.5 s clip gives 75 steps, and step
            // 30 samples time 1.0. Each step takes one frame, so the playback speed follows the
            // frame rate.
            int allframe = (int)(length * 30);

            // A float counter, so that i / allframe divides as floats instead of truncating to 0.
            float i = 0;

            while (i < allframe)
            {
                // While time is paused the step counter does not move, so the path resumes where
                // it stopped.
                if (Time.timeScale == 0)
                {
                    yield return new WaitForEndOfFrame();
                    continue;
                }

                i++;

                clip.SampleAnimation(gameObject, i / allframe * length);
                clip.SampleAnimation(gameObject, i / allframe * length);

                m_MoveTrans.LookAt(m_LookTrans.position); 
                Camera.main.transform.localPosition = m_MoveTrans.localPosition;
                Camera.main.transform.eulerAngles = m_MoveTrans.eulerAngles;

                yield return new WaitForEndOfFrame();
            }

        }

        public void Stop()
        {
            if (m_PlayCoroutine != null)
                StopCoroutine(m_PlayCoroutine);
        }
    }
}
