/*
 * Runs the dress-up scene. Three roles are shown with idle-and-pose cycles and capsule colliders
 * for picking; after the camera finish signal names a role, that role becomes current and the item
 * panel slides in. Category and item button signals reframe the camera and play a top or bottom
 * animation on the current role. Drag rotates a picked role or slides the camera vertically, and
 * pinch moves the camera along the line between near and far poses. canPinch and canDragUP start
 * false and are set once the panel tween completes; the return coroutine clears them along with
 * canDrag.
 */
using ZenmeNia;
using System.Collections.Generic;
using Game;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

namespace Game
{
    public class GameDressupSceneManage:GameGenericSceneBase
    {
    	#region singals

    	/// <summary>
    	/// Marked for injection; the signals below are subscribed in AddListeners and unsubscribed
    	/// in RemoveListeners.
    	/// </summary>
    	[Inject]
    	public TallenorDressupData dressupData{ get; set; }

    	[Inject]
    	public DragGestureSignal dragGestureSignal{ get; set; }

    	[Inject]
    	public PinchGestureSignal pinchGestureSignal{ get; set; }

    	[Inject]
    	public TallenorDressupCategoryBtnClickSignal categoryBtnClickSignal{ get; set; }

    	[Inject]
    	public TallenorDressupItemBtnClickSignal itemBtnClickSignal{ get; set; }

    	[Inject]
    	public CameraFinishSignal finishSignal{ get; set; }

    	[Inject]
    	public NeedCameraSignal needCameraSignal {get;set;}

    	[Inject]
    	public GameGlobalData m_GameData {get;set;}
        #endregion


        /// <summary>
        /// Optional: when assigned, it is hidden whenever Back or Return is pressed.
        /// </summary>
        public GameObject CrossPromoBtn;

        #region UI fileds

        /// <summary>
        /// Item panel: slid in to local x 0 when a role is chosen and out to x 463 on return; its
        /// first TallenorDressupItemButton child anchors the first-time hand guide.
        /// </summary>
        [SerializeField]
        GameObject m_RightScorllBg;

        /// <summary>
        /// Slid to local x 68 and made raycast-targetable once a role is chosen, and back to x -72
        /// and non-targetable on return; its sprite replaces homeButton's when a return scene is
        /// set.
        /// </summary>
        [SerializeField]
        Image backButton;
        [SerializeField]
        Image homeButton;
        [SerializeField]
        Canvas canvas;

        [HideInInspector]
        public Guidemove m_HandGuide;

        #endregion

        #region Camera fileds
        /// <summary>
        /// Both start false and are enabled only when the item panel finishes sliding in, so pinch
        /// and vertical camera drag are unavailable before a role is chosen.
        /// </summary>
        bool canPinch = false;
        bool canDragUP = false;
        
        private Camera m_MainCamera;

        /// <summary>
        /// Far and near poses are the two ends of the pinch axis; shoes and bottom share a low
        /// framing, and the accessory framing equals the near pose.
        /// </summary>
        readonly Vector3 m_CameraFarPos = new Vector3(-0.421f,1.44f,3.61f) ;
        readonly Vector3 m_CameraNearPos = new Vector3(-0.162f,1.56f,1.79f);
        readonly Vector3 m_Camera_Pos_Shoes = new Vector3(-0.24f,0.61f,1.79f);
        readonly Vector3 m_Camera_Pos_Acessory = new Vector3(-0.162f,1.56f,1.79f);
        readonly Vector3 m_Camera_Pos_Bottom = new Vector3(-0.24f,0.61f,1.79f);

        /// <summary>
        /// Vertical drag bounds: the top equals the near pose's y and the bottom the shoes pose's
        /// y; CheckCameraPosY narrows them with distance.
        /// </summary>
        readonly float Drag_Max_Y = 1.56f;
        readonly float Drag_Min_Y = 0.61f;

        /// <summary>
        /// Pinch axis, far pose minus near target: (-0.259, -0.12, 1.82) normally and (-0.181,
        /// 0.83, 1.82) when the shoes category is active.
        /// </summary>
        Vector3 m_CameraMoveDir;
        
        /// <summary>
        /// Starts true, unlike canPinch and canDragUP; the return coroutine clears it and the panel
        /// tween sets it again.
        /// </summary>
        [HideInInspector]
        public bool canDrag = true;

        /// <summary>
        /// True until the first role selection shows the hand guide; guideManage is hidden only
        /// once this is false.
        /// </summary>
        bool firstPlay = true;

        /// <summary>
        /// Camera pose captured when a role is chosen; restored for categories without their own
        /// framing and used as the pitch to return to during pinch.
        /// </summary>
        Vector3 m_CameraOriginPos;
        Vector3 m_CameraOriginAngles;

        /// <summary>
        /// Last category button pressed; item clicks do not change it, and it selects the near
        /// pinch limit.
        /// </summary>
        string m_CurCategory = string.Empty;

        /// <summary>
        /// Filled in m_Roles order by initCharacter, so index i here is the same role as
        /// m_Roles[i].
        /// </summary>
        [HideInInspector]
        public List<TallenorRoleEntity> DressRoleList = new List<TallenorRoleEntity>();

        /// <summary>
        /// Created on the first role selection only; null before that.
        /// </summary>
        CCGuideManager guideManage;
        [HideInInspector]
        public GameObject dressGuide;

        /// <summary>
        /// A drag or pinch that starts over this collider is flagged in isUGUITouched and then
        /// ignored until the gesture ends.
        /// </summary>
        [SerializeField]
        Collider m_UICollider;
        bool isUGUITouched = false;
      
        #endregion

        /// <summary>
        /// Fixes the camera at the character-selection pose; when a return scene is set, the home
        /// button takes the back sprite and BackSceneID points at that scene.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            m_MainCamera = Camera.main;
            m_MainCamera.transform.localPosition = new Vector3(-0.421f, 1.6f, 4.03f);
            m_MainCamera.transform.localEulerAngles = new Vector3(9, -180, 0);

            if(gameGlobalData.BackToSceneID != TallenorSceneID.None)
            {
                homeButton.sprite = backButton.sprite;
                BackSceneID = gameGlobalData.BackToSceneID;
            }
        }

        /// <summary>
        /// Requires at least three roles in m_Roles; all three are shown and listed in
        /// DressRoleList, which RandomGuide indexes by 0 to 2.
        /// </summary>
        protected override void initCharacter ()
        {
            base.initCharacter ();

            m_Roles[0].gameObject.SetActive(true);
            DressRoleList.Add(m_Roles[0]);
            m_Roles[1].gameObject.SetActive(true);
            DressRoleList.Add(m_Roles[1]);
            m_Roles[2].gameObject.SetActive(true);
            DressRoleList.Add(m_Roles[2]);

            
            // Each role gets its own idle-and-pose cycle, animator controller and standby start,
            // then a fixed place and facing in the line-up.
            m_Roles[0].Animation.SetAnimationData(new Dressup01AnimationData());
            m_Roles[0].Animation.SetAutoSwithEnable(true);
            m_Roles[0].Animation.SetAnimatorController("dress_player01_animator");
            m_Roles[0].Animation.Play("com_standby");
            
            m_Roles[0].transform.localPosition = new Vector3(-1.29f, 0f, 0f);
            m_Roles[0].transform.localEulerAngles = new Vector3(0f, 15, 0f);
            
            // The same capsule on each role (centre height 0.82, radius 0.25, height 1.8) lets the
            // raycast in OnSceneDrag find the role; PlayEnd removes them.
            CapsuleCollider collider = m_Roles[0].gameObject.AddComponent<CapsuleCollider>();
            collider.center = new Vector3(0, 0.82f, 0f );
            collider.radius = 0.25f;
            collider.height = 1.8f;

            m_Roles[1].Animation.SetAnimationData(new Dressup02AnimationData());
            m_Roles[1].Animation.SetAutoSwithEnable(true);
            m_Roles[1].Animation.SetAnimatorController("dress_player02_animator");
            m_Roles[1].Animation.Play("com_standby");
            m_Roles[1].transform.localPosition = new Vector3(-0.41f, 0f, 0f);
            
            collider = m_Roles[1].gameObject.AddComponent<CapsuleCollider>();
            collider.center = new Vector3(0, 0.82f, 0f );
            collider.radius = 0.25f;
            collider.height = 1.8f;

            m_Roles[2].Animation.SetAnimationData(new Dressup03AnimationData());
            m_Roles[2].Animation.SetAutoSwithEnable(true);
            m_Roles[2].Animation.SetAnimatorController("dress_player03_animator");
            m_Roles[2].Animation.Play("com_standby");
            m_Roles[2].transform.localPosition = new Vector3(0.52f,0f,0f);
            m_Roles[2].transform.localEulerAngles = new Vector3(0f, -20f, 0f);
           
            collider = m_Roles[2].gameObject.AddComponent<CapsuleCollider>();
            collider.center = new Vector3(0, 0.82f, 0f );
            collider.radius = 0.25f;
            collider.height = 1.8f;
            // Initial pinch axis before any category is chosen: far pose minus the normal near
            // pose.
            m_CameraMoveDir = m_CameraFarPos - m_CameraNearPos;
            RandomGuide();
        }

        /// <summary>
        /// Random.Range with int arguments excludes the top value, so index is 0, 1 or 2. Every
        /// case replaces the fallback transform with that role's spine bone, which the hand guide
        /// then follows on the canvas.
        /// </summary>
        void RandomGuide()
        {
            int index = UnityEngine.Random.Range(0,3);
            Vector3 targetPos = Vector3.zero;
            Transform tTrans = this.transform;
            switch(index)
            {
                case 0:
                    tTrans= DressRoleList[0].Dress.GetBone("Bip001 Spine1");
                    break;
                case 1:
                    tTrans = DressRoleList[1].Dress.GetBone("Bip001 Spine1");
                    break;
                case 2:
                    tTrans =DressRoleList[2].Dress.GetBone("Bip001 Spine1");
                    break;
            }
            m_HandGuide = TallenorLoad.Instantiate<Guidemove>("Guide_Click",canvas.transform, TallenorLoad.TransStayOption.Non);
            m_HandGuide.followTrans = tTrans;
            m_HandGuide.canvas = canvas;
        }
        
        protected override void AddListeners()
        {
    		base.AddListeners();
            dragGestureSignal.AddListener(OnSceneDrag);
    		pinchGestureSignal.AddListener(OnScenePinch);
            categoryBtnClickSignal.AddListener(OnCategoryBtnClick);
            itemBtnClickSignal.AddListener(OnItemBtnClick);
            finishSignal.AddListener(OnFinishMoveCamera);
        }

        /// <summary>
        /// Removes the same five subscriptions that AddListeners adds, then runs the base removal.
        /// </summary>
        protected override void RemoveListeners()
        {
    		dragGestureSignal.RemoveListener(OnSceneDrag);
    		pinchGestureSignal.RemoveListener(OnScenePinch);
            categoryBtnClickSignal.RemoveListener(OnCategoryBtnClick);
            itemBtnClickSignal.RemoveListener(OnItemBtnClick);
            finishSignal.RemoveListener(OnFinishMoveCamera);
            base.RemoveListeners();
        }

        /// <summary>
        /// Removes the capsules added by initCharacter; the null check covers roles that no longer
        /// have one.
        /// </summary>
        protected override void PlayEnd()
        {
            //remove the collider
            for (int i = 0; i < 3; ++i)
            {
                CapsuleCollider collider = m_Roles[i].GetComponent<CapsuleCollider>();
                if (collider != null)
                {
                    Destroy(collider);
                }
            }
            base.PlayEnd();
            
        }

        /// <summary>
        /// The named role becomes current for both roleControl and the scene, and the other two
        /// stop their idle-pose cycle on standby. The camera pose at this moment is stored as the
        /// origin for later resets and pinch pitch.
        /// </summary>
        private void OnFinishMoveCamera(TallenorRoleEntity p_MainRole)
        {
            roleControl.CurRole = p_MainRole;
            m_CurRole = p_MainRole;

            for (int i = 0; i < 3; i++)
            {
                if (m_Roles[i] != p_MainRole)
                {
                    m_Roles[i].Animation.Play("com_standby");
                    m_Roles[i].Animation.SetAutoSwithEnable(false);
                }
            }


            m_CameraOriginPos = Camera.main.transform.position;
            m_CameraOriginAngles = Camera.main.transform.eulerAngles;

            // The rotate-arrow hint is created on the first selection and only reactivated after
            // that.
            if(dressGuide == null)
            {
                dressGuide = TallenorLoad.InstantiateOrCreate("character_rotate_arrow", transform, TallenorLoad.TransStayOption.Local);
            }
            else
            {
                dressGuide.SetActive(true);
            }

            // The UI is filled for this scene's id before the panel slides in over 0.6 s.
            GetComponent<TallenorDressupUIControl>().Init(dressupData.GetSceneID(m_SceneID));
            // Input flags are set only after the panel arrives; Normal status and touch come only
            // after the back button's 0.2 s slide completes.
            LeanTween.moveLocalX(m_RightScorllBg, 0, 0.6f).setOnComplete( () =>
            {
                canDrag = true;
                canPinch = true;
                canDragUP = true;
                // The hand guide points at the first item button on the first selection only;
                // firstPlay then stays false for the scene.
                if(firstPlay)
                {
                    TallenorDressupItemButton firstItem = m_RightScorllBg.GetComponentInChildren<TallenorDressupItemButton>();
                    guideManage = TallenorLoad.Instantiate<CCGuideManager>("UI_Guide",firstItem.transform, TallenorLoad.TransStayOption.Non);
                    guideManage.ShowHandClick(firstItem.transform.position);
                    firstPlay = false;
                }
                LeanTween.moveLocalX(backButton.gameObject, 68, 0.2f).setOnComplete(() =>
                {
                    
                    backButton .raycastTarget = true;
                    
                    m_CurSceneStatus = GenericSceneStatus.Normal;
                    TallenorMainController.Instance.TouchEnable = true;
                });
            });
        }

        protected override bool OnBackButtonPress()
        {
            return base.OnBackButtonPress();
        }

        /// <summary>
        /// Back and Return share handling, and Dress_Romdom dresses all three roles at random;
        /// other ids do nothing here.
        /// </summary>
        protected override void OnButtonClickWithButtonId(TallenorUINormalButton button,TallenorUIButtonID pButtonID)
        {
    		switch(pButtonID)
    		{
                case TallenorUIButtonID.Common_Back:
                case TallenorUIButtonID.Common_Return:
                    {
                        if (CrossPromoBtn)
                        {
                            CrossPromoBtn.SetActive(false);
                        }
                        OnBackButtonClick();
                        break;
                    }
                case TallenorUIButtonID.Dress_Romdom:
                {
                    AddRandomDress();
                    break;
                }
    	    }
        }

        /// <summary>
        /// In Normal status, which is set once a role is being dressed, back returns to character
        /// selection; in any other status the base handling runs.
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

        /// <summary>
        /// The right button leaves the scene. Before the guide is over, it goes to the return scene
        /// or Map and logs the first-time event; afterwards, it goes to the return scene or
        /// MakeupEyes.
        /// </summary>
        protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName)
        {
            base.OnButtonClickWithButtonName(button, pButtonName);
            if(pButtonName == "right")
            {
                if (!GuideData.Instance.GuideOver)
                {
                    if (gameGlobalData.BackToSceneID != TallenorSceneID.None)
                    {
                        TallenorMainController.EnterScene(gameGlobalData.BackToSceneID);
                    }
                    else
                    {
                        TallenorMainController.EnterScene(TallenorSceneID.Map);
                    }
                    CCFlurry.LogEvent("FirstTimeFlow_5_V_Clicked");

                }
                else if (gameGlobalData.BackToSceneID != TallenorSceneID.None)
                {
                    TallenorMainController.EnterScene(gameGlobalData.BackToSceneID);
                }
                else
                {
                    TallenorMainController.EnterScene(TallenorSceneID.MakeupEyes);
                }
            }
        }

        /// <summary>
        /// Normal status is set in OnFinishMoveCamera only after dressGuide has been created or
        /// reactivated there.
        /// </summary>
        private void OnReturnButtonClick()
        {
            dressGuide.SetActive(false);
            Dictionary<string , object> tNewData = new Dictionary<string, object>();
            tNewData.Add("Scene", CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID));
            CCFlurry.LogEvent("Back_to_Character_Selection", tNewData);

            StartCoroutine(BackButtonClick());
        }

         //从装扮界面返回角色选择界面
        IEnumerator BackButtonClick()
        {
            
            // Touch stays off through the whole return, and the input flags are cleared so
            // gestures stop acting on the camera and role.
            TallenorMainController.Instance.TouchEnable = false;
            if(!firstPlay && guideManage!= null)
            {
                guideManage.HideHandClick();
            }
            canDrag = false;
            canPinch = false;
            canDragUP = false;
            LeanTween.moveLocalX(backButton.gameObject, -72, 0.2f);
            backButton .raycastTarget = false;
                    
            // "dress" has no framing of its own, so the camera tweens back to the captured origin
            // pose over 0.8 s while the current role turns back to zero rotation.
            ResetCameraAndCharaceter("dress");

            LeanTween.moveLocalX(m_RightScorllBg, 463, 0.5f);
                    
            // The wait lasts as long as the 0.8 s camera tween, so the roles are reset after the
            // camera has arrived.
            yield return new WaitForSeconds(0.8f);
            // All three roles get their idle-pose cycle back; needCameraSignal is then dispatched
            // and the status becomes SelectCharacter.
            for (int i = 0; i < 3; i++)
            {
                m_Roles[i].gameObject.SetActive(true);
                m_Roles[i].Animation.SetAutoSwithEnable(true);
                m_Roles[i].Animation.Play("com_standby");
            }
            needCameraSignal.Dispatch();
            m_CurSceneStatus = GenericSceneStatus.SelectCharacter;
        }
        
        /// <summary>
        /// Stores the category for GetNearPos and ResetCameraDir, then reframes the camera for it.
        /// </summary>
        private void OnCategoryBtnClick(TallenorDressupCategoryButton button)
        {
            if(!firstPlay &&guideManage != null)
            {
                guideManage.HideHandClick();
            }
            m_CurCategory = button.DressupCategoryData.CategoryID;
            ResetCameraAndCharaceter(m_CurCategory);
        }

        /// <summary>
        /// Uses the item's category id (its holder's parent id) to pick the animation and framing;
        /// unlike a category click, it leaves m_CurCategory unchanged.
        /// </summary>
        private void OnItemBtnClick(TallenorDressupItemButton button)
        {
            if(!firstPlay &&guideManage != null )
            {
                guideManage.HideHandClick();
            }
            string tId = button.DressupItemData.LinkedDressItemHolder.ParentHolder.id;

            PlayCharacterAnimation(GetRoleAnimtion(tId));
            ResetCameraAndCharaceter(tId);
        }
        
        /// <summary>
        /// Upper-body and accessory categories give the top animation and legwear gives the bottom
        /// one; any other id returns null, which is still passed on to PlayCharacterAnimation.
        /// </summary>
        CCAnimationData GetRoleAnimtion(string pCategory)
        {
            switch (pCategory)
            {
                case "dress":
                case "top":
                case "accessories":
                case "accessories_bracelet":
                case "accessories_earring":
                case "accessories_glasses":
                case "accessories_gloves":
                case "accessories_necklace":
                    return GetTopAnim();

                case "bottom":
                case "shoes":
                case "stockings":
                    return GetBottomAnim();
            }
            return null;
        }

        /// <summary>
        /// Any current role other than the first two gets the third role's animation.
        /// </summary>
        CCAnimationData GetTopAnim()
        {
            if(m_CurRole == m_Roles[0])
            {
                return dressupData.CA_Dressup_01_Top;
            }
            else if(m_CurRole == m_Roles[1])
            {
                return dressupData.CA_Dressup_02_Top;
            }
            else
            {
                return dressupData.CA_Dressup_03_Top;
            }
        }

        CCAnimationData GetBottomAnim()
        {
            if(m_CurRole == m_Roles[0])
            {
                return dressupData.CA_Dressup_01_Bottom;
            }
            else if(m_CurRole == m_Roles[1])
            {
                return dressupData.CA_Dressup_02_Bottom;
            }
            else
            {
                 return dressupData.CA_Dressup_03_Bottom;
            }
        }

        
        /// <summary>
        /// Decided once at drag start: a start delta wider than tall rotates the role, and anything
        /// else, ties included, drags the camera vertically.
        /// </summary>
        bool m_IsDragRotating;
        /// <summary>
        /// Role hit at drag start; it stays null on a miss or on a hit without TallenorRoleEntity,
        /// and is cleared when the drag ends.
        /// </summary>
        TallenorRoleEntity targetRole;
        private void OnSceneDrag(DragGesture pDragGesture)
        {
            switch(pDragGesture.Phase)
            {
                case ContinuousGesturePhase.DidStart:
                    if(canDrag)
                    {
                        isUGUITouched = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_UICollider);
                        m_IsDragRotating = Mathf.Abs(pDragGesture.DeltaMove.x) > Mathf.Abs(pDragGesture.DeltaMove.y);
                        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
                        RaycastHit hit;
                        // The role is picked by raycast from the mouse position. A hit on a
                        // collider without TallenorRoleEntity leaves targetRole null, and the drag is
                        // ignored.
                        if(Physics.Raycast(ray, out hit))
                        {
                            targetRole = hit.collider.GetComponent<TallenorRoleEntity>();
                        }
                        if (m_IsDragRotating)
                        {
                            CCAction.Stop(m_CurRole.gameObject);
                        }
                    }
    				break;
                case ContinuousGesturePhase.Updated:
                    // Ignored while the role is still tweening, such as during the 0.5 s turn back
                    // in ResetCameraAndCharaceter; vertical camera drag also needs the drag to
                    // have begun on a role.
                    if (!isUGUITouched && targetRole != null && canDrag && !LeanTween.isTweening(targetRole.gameObject))
                    {
                        if (m_IsDragRotating)
                        {
                            if(dressGuide!=null && dressGuide.activeInHierarchy)
                            {
                                dressGuide.SetActive(false);
                            }
                            // Half the horizontal delta, negated: a delta of 20 turns the role by
                            // -10 degrees about Y.
                            targetRole.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
                        }
                        else if(canDragUP)
                        {
                            DragCamera(pDragGesture.DeltaMove.y);
                        }
                    }
    				break;
                case ContinuousGesturePhase.Ended:
                    isUGUITouched = false;
                    targetRole = null;
    				break;
            }
        }
        

    	/// <summary>
    	/// DidStart stops camera tweens unless the pinch began on the UI; Updated then zooms only
    	/// while canPinch holds and the UI was not touched.
    	/// </summary>
    	void OnScenePinch(PinchGesture pPinchGesture)
    	{
            switch(pPinchGesture.Phase)
            {
                case ContinuousGesturePhase.DidStart:
                    if(canPinch)
                    {
                        isUGUITouched = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_UICollider);
                        if(!isUGUITouched)
                        {
                            CCAction.Stop(Camera.main.gameObject);
                        }
                    }
    				break;
                case ContinuousGesturePhase.Updated:
                    if(!isUGUITouched && canPinch)
                    {
                        // Any pitch left over from another framing is tweened back to the captured
                        // origin pitch in 0.2 s.
                        float xDif = Mathf.Abs(Camera.main.transform.eulerAngles.x - m_CameraOriginAngles.x);
                        if(xDif > 0)
                        {
                            CCAction.RotateToX(Camera.main.gameObject,m_CameraOriginAngles.x, 0.2f, LeanTweenType.linear);                    
                        }
                        Vector3 target = GetNearPos();
                        Vector3 temp = Camera.main.transform.localPosition;
                        // Moves along the pinch axis by Delta × deltaTime × 0.15; Delta 100 at
                        // deltaTime 0.02 gives factor 0.3, shifting the camera by (0.078, 0.036,
                        // -0.546) toward the near pose.
                        temp -= m_CameraMoveDir * pPinchGesture.Delta * Time.deltaTime * 0.15f;

                        // Each axis is clamped separately between the near target and the far
                        // pose, then Y is further limited by CheckCameraPosY.
                        temp.x = CheckValue(temp.x, target.x, m_CameraFarPos.x);
                        temp.y = CheckValue(temp.y, target.y, m_CameraFarPos.y);
                        temp.z = CheckValue(temp.z, target.z, m_CameraFarPos.z);
                        Camera.main.transform.position = temp;        
                    	CheckCameraPosY();     
                    }
    				break;
                case ContinuousGesturePhase.Ended:
                    isUGUITouched = false;
    				break;
            }
    	}

        /// <summary>
        /// Clamps between two bounds given in either order: CheckValue(4, 1.79, 3.61) gives 3.61,
        /// and for x the bounds -0.162 and -0.421 give a minimum of -0.421.
        /// </summary>
        float CheckValue(float value, float x, float y)
        {
            float min, max;
            if(x > y)
            {
                min = y;
                max = x;
            }
            else
            {
                min = x;
                max = y;
            }
            return Mathf.Clamp(value, min , max);
        }

        /// <summary>
        /// The shoes category pulls the near limit down to the low framing; all others use the
        /// normal near pose.
        /// </summary>
        Vector3 GetNearPos()
        {
            if(m_CurCategory == "shoes")
            {
                return m_Camera_Pos_Shoes;
            }
            return m_CameraNearPos;
        }

        /// <summary>
        /// Subtracts DeltaY × deltaTime × 0.08 from camera Y (50 at 0.02 lowers it by 0.08), then
        /// clamps by distance.
        /// </summary>
        void DragCamera(float DeltaY)
        {
            float sy = m_MainCamera.transform.position.y;
            sy -= DeltaY * Time.deltaTime*0.08f;
            CCPosition.Set_Y(m_MainCamera.transform, sy);
            
            CheckCameraPosY();
        }

        /// <summary>
        /// zScale is 0 at the far pose's z and 1 at the near pose's z. The top bound runs from 1.44
        /// to 1.56, and the bottom is the top minus 0.95 × zScale, so at far there is no vertical
        /// room and at near Y spans 0.61 to 1.56. At z 2.7, zScale 0.5 gives 1.025 to 1.50.
        /// </summary>
        void CheckCameraPosY()
        {
            float zScale = (m_CameraFarPos.z - Camera.main.transform.position.z)/(m_CameraFarPos.z - m_CameraNearPos.z);

            float cY = Camera.main.transform.position.y;
            float rangeY = Drag_Max_Y - Drag_Min_Y;
            float maxY = Drag_Max_Y - (1 - zScale) * (Drag_Max_Y - m_CameraFarPos.y);
            
            float minY = maxY - rangeY * zScale;
            
            cY = Mathf.Clamp(cY, minY,maxY);

            CCPosition.Set_Y(Camera.main.transform, cY);
        }

        /// <summary>
        /// Recomputes the pinch axis, turns the current role back to zero rotation over 0.5 s and
        /// tweens the camera for 0.8 s. Shoes go to the low framing, accessory categories to the
        /// accessory framing, and every other id, "bottom" included, to the captured origin pose
        /// and angles; only that last branch resets the camera's rotation.
        /// </summary>
        void ResetCameraAndCharaceter(string category)
        {
            ResetCameraDir();
            Vector3 target = Camera.main.transform.position;
            
            target.y = m_CurRole.transform.position.y;
            Quaternion rotation = Quaternion.LookRotation( target - m_CurRole.transform.position);
            
            CCAction.RotateTo(m_CurRole.gameObject, Vector3.zero, 0.5f , LeanTweenType.linear);
            if (category == "shoes")
            {
                CCAction.Move(Camera.main.gameObject, m_Camera_Pos_Shoes, 0.8f , LeanTweenType.easeInOutQuad);
            }
            else if(category == "accessories" 
                || category == "accessories_bracelet"
                || category == "accessories_earring" 
                || category == "accessories_glasses" 
                || category== "accessories_gloves" 
                || category == "accessories_necklace")
            {
                CCAction.Move(Camera.main.gameObject, m_Camera_Pos_Acessory,0.8f,LeanTweenType.easeInOutQuad);
            }
            else
            {
                CCAction.Move(Camera.main.gameObject, m_CameraOriginPos, 0.8f, LeanTweenType.easeInOutQuad);
                CCAction.RotateTo(Camera.main.gameObject, m_CameraOriginAngles, 0.8f, LeanTweenType.easeInOutQuad);           
            }

        }

        /// <summary>
        /// Uses m_CurCategory, not the id passed to ResetCameraAndCharaceter, so an item click
        /// keeps the axis of the last category button.
        /// </summary>
        void ResetCameraDir()
        {
            m_CameraMoveDir = m_CameraFarPos - GetNearPos();
        }

        /// <summary>
        /// Skips the call when that data is already playing, so repeated clicks in one area do not
        /// restart it.
        /// </summary>
        void PlayCharacterAnimation(CCAnimationData animData)
        {
            if (animData != m_CurRole.Animation.CurrAnimData)
            {
                m_CurRole.Animation.Play(animData);
            }
        }
        
        /// <summary>
        /// Turns the current role about Y to face the camera, ignoring height. The tween takes
        /// angle/360 s, so 90 degrees takes 0.25 s, and differences of 0.1 degree or less are
        /// skipped.
        /// </summary>
        public void MakeCharacterFaceToCamera()
        {
            CCAction.Stop(m_CurRole.gameObject);

            Vector3 tDir = Camera.main.transform.position - m_CurRole.transform.position;
            tDir.y = 0;
            Quaternion rotation = Quaternion.LookRotation(tDir);
            float angle = Quaternion.Angle(m_CurRole.transform.rotation , rotation);
            if (angle > 0.1f)
            {
                LeanTween.rotateY(m_CurRole.gameObject, rotation.eulerAngles.y, angle / 360.0f).setEase(LeanTweenType.easeOutQuad);
            }
        }

        /// <summary>
        /// Tweens at 0.25 units per second, so the full far-to-near distance of about 1.84 takes
        /// about 7.4 s; moves of 0.01 or less are skipped.
        /// </summary>
        private void ZoomCameraToCharacter(bool zoomIn)
        {
            Transform tTrasform = Camera.main.transform;
            CCAction.Stop(tTrasform.gameObject);

            Vector3 tTargetPos = zoomIn?m_CameraNearPos:m_CameraFarPos;

            float distance = Vector3.Distance(tTargetPos, tTrasform.localPosition);
            if (distance > 0.01f)
            {
                LeanTween.moveLocal(tTrasform.gameObject, tTargetPos, distance / 0.25f).setEase(LeanTweenType.easeOutQuad);
            }
        }

        /// <summary>
        /// The scene id serves as the player id for picking a random suit for each role, and each
        /// role's result is applied in turn.
        /// </summary>
        void AddRandomDress()
        {
            string tPlayerId = dressupData.GetSceneID(m_SceneID);
            List<string> ids = new List<string>();

            for (int i = 0; i < 3; i++)
            {
                ids = m_Roles[i].Dress.DressHolder.GetRandomSuitItemIds(tPlayerId,true);
                AddRoleDress(m_Roles[i], ids);       
            }
        }

        /// <summary>
        /// Only items from non-main categories are removed, and adding starts in the removal
        /// callback, so it follows the removal. Once added, the first piece in the dress or top
        /// category gets the highlight effect, and the break limits it to one per role.
        /// </summary>
        void AddRoleDress(TallenorRoleEntity pRole, List<string> ids)
        {
            List<TallenorDressItemModelSet> tDressItems = pRole.Dress.GetAllDressItems();
            List<string> willRemoveItems = new List<string>();
            tDressItems.ForEach(item =>
            {
                TallenorDressCategoryHolder dressCategoryHolder = (TallenorDressCategoryHolder)item.ItemHolder.ParentHolder;
                if (!dressCategoryHolder.isMain)
                {
                    willRemoveItems.Add(item.ItemHolder.id);
                }
            });

            pRole.Dress.RemoveDressItem(willRemoveItems, 
            ()=>
            {
                pRole.Dress.AddDressItem(ids, (List<TallenorDressItemModelSet> modelSets) =>
                {
                    if (modelSets != null)
                    {
                        //find the main and special dress to play effect
                        foreach (TallenorDressItemModelSet modelSet in modelSets)
                        {
                            if (modelSet.ItemHolder.ParentHolder.id == "dress"  ||
                                modelSet.ItemHolder.ParentHolder.id == "top" )
                            {
                                string itemId = modelSet.ItemHolder.id;
                                PlayEffect(itemId, pRole);
                                break;
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// The effect and the click sound run once per renderer of the item, so an item with
        /// several renderers plays the sound several times; an item not found does nothing.
        /// </summary>
        private void PlayEffect(string id, TallenorRoleEntity pRole)
        {
            TallenorDressItemModelSet modelSet = pRole.Dress.GetDressItem(id);
            if (modelSet != null)
            {
                modelSet.ItemRenderers.ForEach(smr =>
                {
                    TallenorSkinnedMeshEffect.Create(smr);
                    ZenmeNia.TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07, false);
                });
            }
        }
    }
}
