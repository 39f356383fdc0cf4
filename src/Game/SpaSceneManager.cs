/*
 * Runs the spa scene: three characters stand in a row, the player taps one, and the camera and UI
 * move into a close-up where the spa tools are used, then everything reverses on return. A tap is
 * found with a physics raycast, the chosen character control is stored in the shared SpaData
 * singleton, the other characters slide aside, the camera moves in, and at the end the category
 * panel slides in and InitSpa turns dragging on. OnReturnButtonClick undoes each of these steps in
 * a chain of tween callbacks and at the end listens for taps again. Touch input is turned off for
 * every transition and only turned back on in the last callback, and m_CurSceneStatus tells
 * whether the back button leaves the close-up or the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenmeNia;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// Three fixed character slots are expected; InitThreeGirl and MoveCharacter index 0, 1 and 2
    /// directly, so the serialized array needs at least three elements.
    /// </summary>
    public class SpaSceneManager : GameGenericSceneBase
    {
        /// <summary>
        /// 三个人物控制器
        /// </summary>
        [SerializeField] SpaCharacterControl[] m_CharacterControl;

        /// <summary>
        /// The tool category panel, moved on its local X axis: -92 when shown in the close-up and
        /// 85 when hidden on return.
        /// </summary>
        [SerializeField] GameObject bg_Category;

        [SerializeField] Image backButton;

        [SerializeField] GameObject homeButton;

        [SerializeField] GameObject nextButton;

        [SerializeField] Canvas canvas;

        /// <summary>
        /// UI控制器
        /// </summary>
        SpaCategoryControl m_UIControl;

        /// <summary>
        /// Found in Start among the child objects; it holds the current category and any plant
        /// object that return must destroy.
        /// </summary>
        SpaPlantControl m_PlantControl;

        /// <summary>
        /// The wide camera position for the selection view; Start places the camera here and the
        /// return chain tweens back to it.
        /// </summary>
        Vector3 farPos = new Vector3(0.28f, 1.29f, 1.53f);

        /// <summary>
        /// All character, camera and panel tweens last half a second, so every parallel move in one
        /// step ends at the same time.
        /// </summary>
        float charDuration = .5f;
        float camDuration = .5f;
        float panelDuration = .5f;

        /// <summary>
        /// The close-up camera target, set on each successful tap just before MoveCharacter uses
        /// it.
        /// </summary>
        Vector3 camPos;

        /// <summary>
        /// Makes the interstitial show at most once for this scene instance, since nothing shown
        /// resets it.
        /// </summary>
        bool isADplayed = false;

        /// <summary>
        /// Distinct characters the player has picked so far; MoveCharacter adds a character only if
        /// it is not already present.
        /// </summary>
        List<TallenorRoleEntity> selectedRoles;

        Guidemove m_HandGuide;

        /// <summary>
        /// The current slot as a number from 1 to 3, used only to build the logged label.
        /// </summary>
        int m_SelectCount;

        private int curIndex;

        [Inject]
        public TapGestureSignal tapSignal { get; set; }
        [Inject]
        public GameGlobalData m_GameData { get; set; }
        /// <summary>
        /// Routes the common return button to the same handling as the device back action.
        /// </summary>
        protected override void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID pButtonID)
        {
            base.OnButtonClickWithButtonId(button, pButtonID);
            if (pButtonID == TallenorUIButtonID.Common_Return)
            {
                OnBackButtonClick();

            }
        }

        /// <summary>
        /// 返回事件处理
        /// </summary>
        protected override void OnBackButtonClick()
        {
            if (m_CurSceneStatus == GenericSceneStatus.Normal)
            {
                OnReturnButtonClick();
            }
            else
            {
                base.OnBackButtonClick();
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // The tap listener is added here and removed by OnSceneTap after a hit, so at most one
            // selection can start until the return chain adds it again.
            tapSignal.AddListener(OnSceneTap);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            tapSignal.RemoveListener(OnSceneTap);
        }


        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            // Dragging and multi-touch stay off while characters are selected; InitSpa turns
            // dragging on, and PlayEnd turns multi-touch back on.
            SpaData.Instance.canDrag = false;
            m_PlantControl = GetComponentInChildren<SpaPlantControl>();
            // The camera starts at farPos so that the first MoveCamera and later returns all move
            // between the same two positions.
            Camera.main.transform.localPosition = farPos;
            SpaData.Instance.isSelectionStatus = true;
            SpaData.Instance.isOneFinished = false;
            selectedRoles = new List<TallenorRoleEntity>();
            Input.multiTouchEnabled = false;
        }

        /// <summary>
        /// Runs when the category panel has finished sliding in: hides the role control, allows
        /// dragging tools, builds the categories and slides the back button to x = 68.
        /// </summary>
        void InitSpa()
        {
            if (roleControl != null)
            {
                roleControl.gameObject.SetActive(false);
            }
            SpaData.Instance.canDrag = true;
            //初始化UIControl
            m_UIControl = GetComponentInChildren<SpaCategoryControl>();
            m_UIControl.InitCategory();
            LeanTween.moveLocalX(backButton.gameObject, 68, .2f);
        }

        /// <summary>
        /// Range(0, 3) with integers returns 0, 1 or 2, so one of the three characters is picked at
        /// random and the hand guide follows that character's neck bone; the default branch is
        /// never reached.
        /// </summary>
        void RandomGuide()
        {
            int index = UnityEngine.Random.Range(0,3);
            Vector3 tmpPos = Vector3.zero;
            Transform trans = transform;
            switch (index)
            {
                case 0:
                    trans = m_CharacterControl[0].Character.Dress.GetBone("Bip001 Neck");
                    break;
                case 1:
                    trans = m_CharacterControl[1].Character.Dress.GetBone("Bip001 Neck");
                    break;
                case 2:
                    trans = m_CharacterControl[2].Character.Dress.GetBone("Bip001 Neck");
                    break;
                default:
                    break;
            }

            // The guide is spawned under the canvas and given that canvas, presumably to place
            // itself over the bone in screen space; OnSceneTap destroys it on the first hit.
            m_HandGuide = TallenorLoad.Instantiate<Guidemove>("Guide_Click", canvas.transform, TallenorLoad.TransStayOption.Non);
            m_HandGuide.followTrans = trans;
            m_HandGuide.canvas = canvas;
        }

        protected override void PlayEnd()
        {
            // Turns multi-touch back on, then clears every character control at the end of play.
            Input.multiTouchEnabled = true;
            base.PlayEnd();

            if (roleControl != null)
            {
                roleControl.gameObject.SetActive(true);
            }

            foreach (var item in m_CharacterControl)
            {
                item.Clear();
            }

        }

        protected override void initCharacter()
        {
            base.initCharacter();
            InitThreeGirl();
        }

        /// <summary>
        /// Places the three models in a row at x = -0.13, 0.28 and 0.7 with equal y and z; the
        /// outer two turn 15 degrees inward. ResetCharacter sends them back to these same
        /// positions.
        /// </summary>
        void InitThreeGirl()
        {
            Vector3 pos = new Vector3(-0.13f, -0.338f, 0.202f);
            string modelID = "001";
            m_CharacterControl[0].oriEulerAngles = new Vector3(0, 15, 0);
            m_CharacterControl[0].Init(pos, modelID, GameRoleID.Mia);

            pos = new Vector3(0.28f, -0.338f, 0.202f);
            modelID = "002";
            m_CharacterControl[1].oriEulerAngles = new Vector3(0, 0, 0);
            m_CharacterControl[1].Init(pos, modelID, GameRoleID.Tallenor);

            pos = new Vector3(0.7f, -0.338f, 0.202f);
            modelID = "003";
            m_CharacterControl[2].oriEulerAngles = new Vector3(0, -15, 0);
            m_CharacterControl[2].Init(pos, modelID, GameRoleID.Marry);

            // Runs after all three characters exist, because it reads bones from their dressed
            // models.
            RandomGuide();
        }

        /// <summary>
        /// 三个人物点击事件
        /// </summary>
        /// <param name="pTapGesture"></param>
        private void OnSceneTap(TapGesture pTapGesture)
        {
            // The ray starts at the mouse position, not at the gesture, so it depends on Input
            // reporting the tap location; a tap that hits no collider does nothing.
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit result))
            {
                TallenorAudio.PlaySound(TallenorAudioID.Button_Click_01, false);
                SpaData.Instance.isSelectionStatus = false;
                //将控制器赋值给数据类
                SpaData.Instance.m_CharacterControl = result.collider.transform.GetComponentInParent<SpaCharacterControl>();
                camPos = new Vector3(0.28f, 1.2f, 0.87f);

                if (m_HandGuide != null)
                {
                    Destroy(m_HandGuide.gameObject);
                }

                MoveCharacter();
                // Removed after a hit so that taps during the transition and the close-up cannot
                // pick another character.
                tapSignal.RemoveListener(OnSceneTap);
            }
        }

        /// <summary>
        /// Touch stays off from here until the MoveCamera callback ends the transition.
        /// </summary>
        void MoveCharacter()
        {
            TallenorMainController.Instance.TouchEnable = false;

            if (SpaData.Instance.isOneFinished)
            {
                // When one character is already finished, the next button moves to x = 72 while
                // the close-up is open; the return chain moves it back to -68.
                LeanTween.moveLocalX(nextButton.gameObject, 72, .2f);
            }

            // Each branch moves the chosen character to the center x = 0.28 and pushes the others
            // off to the sides, for example picking slot 0 moves slots 1 and 2 to 1.26 and 1.68.
            // The camera move starts from the completion callback of the last tween of each
            // branch.
            if (SpaData.Instance.m_CharacterControl == m_CharacterControl[0])
            {
                curIndex = 1;
                LeanTween.moveLocal(m_CharacterControl[0].Character.gameObject,new Vector3(0.28f, -0.338f, 0.202f),charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.rotateLocal(m_CharacterControl[0].Character.gameObject, Vector3.zero, charDuration).setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[1].Character.gameObject, new Vector3(1.26f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[2].Character.gameObject, new Vector3(1.68f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad)
                         .setOnComplete(() =>
                         {
                             MoveCamera(camPos, InitSpa);
                         });
                
                if (!selectedRoles.Contains(m_CharacterControl[0].Character))
                {
                    selectedRoles.Add(m_CharacterControl[0].Character);
                }

            }
            else if (SpaData.Instance.m_CharacterControl == m_CharacterControl[1])
            {
                curIndex = 2;
                LeanTween.moveLocal(m_CharacterControl[0].Character.gameObject, new Vector3(-0.86f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[1].Character.gameObject, new Vector3(0.28f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[2].Character.gameObject, new Vector3(1.29f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad)
                         .setOnComplete(() =>
                         {
                             MoveCamera(camPos, InitSpa);
                         });

                
                if (!selectedRoles.Contains(m_CharacterControl[1].Character))
                {
                    selectedRoles.Add(m_CharacterControl[1].Character);
                }

            }
            else if (SpaData.Instance.m_CharacterControl == m_CharacterControl[2])
            {
                curIndex = 3;



                LeanTween.moveLocal(m_CharacterControl[0].Character.gameObject, new Vector3(-1.28f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[1].Character.gameObject, new Vector3(-0.87f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                LeanTween.moveLocal(m_CharacterControl[2].Character.gameObject, new Vector3(0.28f, -0.338f, 0.202f), charDuration)
                         .setEase(LeanTweenType.easeOutQuad);
                // The rotation here has the same 0.5 second length as the moves, so chaining the
                // camera to it still starts the camera after the characters stop.
                LeanTween.rotateLocal(m_CharacterControl[2].Character.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutQuad)
                         .setOnComplete(() =>
                         {
                             MoveCamera(camPos, InitSpa);
                         });

                if (!selectedRoles.Contains(m_CharacterControl[2].Character))
                {
                    selectedRoles.Add(m_CharacterControl[2].Character);
                }

            }

            Dictionary<string, object> dic = new Dictionary<string, object>();
            // With the middle character picked, curIndex is 2 and the label becomes "2 of
            // character selected", logged under the scene's name.
            string label = curIndex.ToString() + " of character selected";
            dic.Add(CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID), label);
            CCFlurry.LogEvent("Character_Selected_per_Scene_Entry", dic);

            LeanTween.moveLocalX(homeButton.gameObject, -72, .2f);
        }

        /// <summary>
        /// Plays the standby animation and tweens each character back to its starting spot from
        /// InitThreeGirl; rotation is not reset here.
        /// </summary>
        void ResetCharacter()
        {
            m_CharacterControl[0].spaAnimtion.Play(SpaData.Instance.CA_Spa_Standby);
            LeanTween.moveLocal(m_CharacterControl[0].Character.gameObject, new Vector3(-0.13f, -0.338f, 0.202f), charDuration)
                     .setEase(LeanTweenType.easeOutQuad);
            m_CharacterControl[1].spaAnimtion.Play(SpaData.Instance.CA_Spa_Standby);
            LeanTween.moveLocal(m_CharacterControl[1].Character.gameObject, new Vector3(0.28f, -0.338f, 0.202f), charDuration)
                     .setEase(LeanTweenType.easeOutQuad);
            m_CharacterControl[2].spaAnimtion.Play(SpaData.Instance.CA_Spa_Standby);
            LeanTween.moveLocal(m_CharacterControl[2].Character.gameObject, new Vector3(0.7f, -0.338f, 0.202f), charDuration)
                     .setEase(LeanTweenType.easeOutQuad);
        }

        /// <summary>
        /// 镜头往右位移，并显示面板
        /// </summary>
        void MoveCamera(Vector3 pos, Action onFinish)
        {
            LeanTween.rotateLocal(Camera.main.gameObject, new Vector3(5.5f, -177, 0), camDuration).setEase(LeanTweenType.easeOutQuad);
            LeanTween.moveLocal(Camera.main.gameObject, pos, camDuration).setEase(LeanTweenType.easeOutQuad)
                     .setOnComplete(() =>
                     {
                         LeanTween.moveLocalX(bg_Category, -92, panelDuration).setOnComplete(onFinish);
                         m_CurSceneStatus = GenericSceneStatus.Normal;
                         //允许点击操作
                         TallenorMainController.Instance.TouchEnable = true;
                     });


        }

        /// <summary>
        /// 回退按钮点击
        /// </summary>
        void OnReturnButtonClick()
        {
            // Touch stays off for the whole reverse chain and is only turned back on in its last
            // callback.
            TallenorMainController.Instance.TouchEnable = false;

            // Flurry event log
            Dictionary<string, object> dictEvents = new Dictionary<string, object>();
            dictEvents.Add("Scene", CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID));
            CCFlurry.LogEvent("Back_to_Character_Selection", dictEvents);

            // Tool state is cleared before anything moves: the plant is hidden, the category and
            // selected button are reset, dragging stops and the paint kit resets, so the next
            // character starts clean.
            m_PlantControl.Hide();
            m_PlantControl.m_CurCategory = SpaCategory.None;
            m_UIControl.m_SelectedButton = null;
            //禁止拖拽操作
            SpaData.Instance.canDrag = false;

            //重置化妆状态
            SpaData.CharacterControl.DetailPaintKit.Reset();

            m_UIControl.m_NozzleView.Hide();

            LeanTween.moveLocalX(backButton.gameObject, -72, .2f);
            // A nosestrip control may not exist, so its guide is stopped only when one is found.
            var guidestrip = FindObjectOfType<SpaNosestripControl>();
            if (guidestrip != null)
            {
                guidestrip.StopsGuide();
            }


            if(m_PlantControl.m_Plant != null)
            {
                Destroy(m_PlantControl.m_Plant);
            }
            // Eyes are allowed to open again, since the steam tool turns them off while it is
            // dragged.
            SpaData.CharacterControl.SetEyeOpenEnable(true);
            //先移动镜头，再移动人物数组
            LeanTween.moveLocalX(bg_Category, 85, panelDuration)
                     .setOnComplete(() =>
                     {
                         for(int i = 0; i < m_CharacterControl.Length; i++)
                         {
                             m_CharacterControl[i].spaAnimtion.Play("face_standby");
                         }
                         LeanTween.rotateLocal(Camera.main.gameObject, new Vector3(5.5f, -180, 0), camDuration).setEase(LeanTweenType.easeOutQuad);
            LeanTween.moveLocal(Camera.main.gameObject, farPos, camDuration).setEase(LeanTweenType.easeOutQuad)
                               .setOnComplete(() =>
                               {
                                   ResetCharacter();
                                   LeanTween.rotateLocal(SpaData.CharacterControl.Character.gameObject, SpaData.CharacterControl.oriEulerAngles, charDuration)
                                            .setOnComplete(() =>
                                            {
                                                tapSignal.AddListener(OnSceneTap);
                                                SpaData.Instance.isSelectionStatus = true;
                                                LeanTween.moveLocalX(homeButton.gameObject, 68, .2f);
                                                if (SpaData.Instance.isOneFinished)
                                                {
                                                    LeanTween.moveLocalX(nextButton.gameObject, -68, .2f);
                                                }

                                                // Needs exactly two distinct characters picked, for
                                                // example pick one, return, pick another, return:
                                                // the interstitial plays on that second return and
                                                // never again.
                                                if (selectedRoles.Count == 2 && !isADplayed)
                                                {
                                                    StartCoroutine(TallenorMainController.AdsControl.showInterstitial());
                                                    isADplayed = true;
                                                }

                                                // Status goes back to SelectCharacter, so the back
                                                // button leaves the scene through the base class
                                                // until another character is picked.
                                                m_CurSceneStatus = GenericSceneStatus.SelectCharacter;
                                                //允许点击操作
                                                TallenorMainController.Instance.TouchEnable = true;
                                            });
                               });
                     });

        }
    }
}
