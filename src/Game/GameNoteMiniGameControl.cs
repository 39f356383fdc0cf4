/*
 * Spawns tap buttons for a note mini-game from two coroutines that must run on this object.
 * ShowWalkButton repeatedly picks a random button type, creates its prefab as a child of this
 * transform, and positions it using button data from the injected NoteMiniGameData plus the fans
 * or gold target position. ShowCameraButton spawns a fixed run of camera buttons toward the gold
 * target. Both coroutines read the injected data and both serialized transforms, so these must be
 * assigned before either runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;

namespace Game
{
    public class GameNoteMiniGameControl : GameView
    {
        [Inject]
        public GameNoteMiniGameData NoteMiniGameData { get; set; }

        [SerializeField]
        private Transform m_GoldTrans = null;

        [SerializeField]
        private Transform m_FansTrans = null;

        public GameNoteMiniGameControl()
        {
        }

        private static string Contest_Catwalk_Button_Heart = "Catwalk_Button_Heart";
        private static string Contest_Catwalk_Button_One = "Catwalk_Button_One";
        private static string Contest_Catwalk_Button_Double = "Catwalk_Button_Double";
        private static string Contest_Catwalk_Button_Camera = "Catwalk_Button_Photo";

        public IEnumerator ShowWalkButton()
        {
            // The loop has no exit of its own, so spawning continues until the coroutine is
            // stopped or its object is disabled or destroyed.
            while (true)
            {
                // The integer Range excludes its upper bound, giving 0 to 3, and cases 0 and 1
                // share a branch, so heart buttons come up half the time and one and double
                // buttons a quarter each.
                int buttonTypeIndex = UnityEngine.Random.Range(0, 4);
                switch (buttonTypeIndex)
                {
                    case 0:
                    case 1:
                        {
                            //飞粉丝的
                            DanceSceneButton tHeartButton = TallenorLoad.Instantiate<DanceSceneButton>(Contest_Catwalk_Button_Heart, transform, TallenorLoad.TransStayOption.Non);
                            tHeartButton.SetButtonPosition(NoteMiniGameData.GetOneButtonData(), m_FansTrans.position, DanceButtonType.DanceButton_Heart);
                        }
                        break;
                    case 2:
                        {
                            //飞Gold的
                            DanceSceneButton tOneButton = TallenorLoad.Instantiate<DanceSceneButton>(Contest_Catwalk_Button_One, transform, TallenorLoad.TransStayOption.Non);
                            tOneButton.SetButtonPosition(NoteMiniGameData.GetOneButtonData(), m_GoldTrans.position, DanceButtonType.DanceButton_One);
                        }
                        break;
                    case 3:
                        {
                            DanceSceneDoubleButton tDoubleButton = TallenorLoad.Instantiate<DanceSceneDoubleButton>(Contest_Catwalk_Button_Double, transform, TallenorLoad.TransStayOption.Non);
                            // Double buttons take their own data from GetDoubleButtonData but
                            // share the gold target position.
                            tDoubleButton.setButtonPosition(NoteMiniGameData.GetDoubleButtonData(), m_GoldTrans.position, DanceButtonType.DanceButton_Double);
                        }
                        break;
                    default:
                        break;
                }
                // Each spawn is followed by a pause of either 1.5 or 2.5 seconds, picked by
                // CCRandom.Bool.
                yield return new WaitForSeconds(CCRandom.Bool ? 1.5f : 2.5f);
            }
        }

        public IEnumerator ShowCameraButton()
        {
            float waitTime = 9.0f;
            // time counts scheduled intervals, not measured seconds: buttons spawn at 0, 3 and 6,
            // and the check at 9 ends the loop, giving three buttons over nine seconds.
            float time = 0.0f;
            while(true)
            {
                if(time>=waitTime)
                {
                    break;
                }
                DanceSceneCameraButton tButton = TallenorLoad.Instantiate<DanceSceneCameraButton>(Contest_Catwalk_Button_Camera, transform, TallenorLoad.TransStayOption.Non);
                tButton.SetButtonPosition(NoteMiniGameData.GetOneButtonData(), m_GoldTrans.position);
                const float interval = 3.0f;
                time += interval;
                yield return new WaitForSeconds(interval);
            }
            
        }

        
    }
}
