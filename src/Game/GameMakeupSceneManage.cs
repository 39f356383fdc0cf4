/*
 * Drives the makeup scene's character and camera in response to injected gesture and makeup UI
 * signals, which are registered in AddListeners and removed in RemoveListeners. A one-finger drag
 * turns the character around Y unless the drag began on the UI collider. A pinch slides the main
 * camera along the segment from the near to the far position, clamped per axis. A category click
 * or the start of an item drag turns the character toward the camera with a LeanTween rotation and
 * tweens the camera out or in. Item drags and eyelash painting also switch face animations by
 * makeup category and by which eye collider is touched.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class GameMakeupSceneManage : GameGenericSceneBase, IMakeupScene
    {
        /// <summary>
        /// Animation data handed to the character's animation component in initCharacter;
        /// PlayCharacterAnimation toggles its switch flag to pause automatic animation switching
        /// during some item drags.
        /// </summary>
        private MakeupAnimationData CurAniData;

        [UnityEngine.SerializeField]
        private UnityEngine.Vector3 m_CameraNearPos = new UnityEngine.Vector3(-0.06f, 1.57f, 0.51f);
        [UnityEngine.SerializeField]
        private UnityEngine.Vector3 m_CameraFarPos = new UnityEngine.Vector3(-0.06f, 1.57f, 0.81f);
        [UnityEngine.SerializeField]
        private UnityEngine.Collider m_UICollider;
        /// <summary>
        /// Set in the drag Started phase and cleared in Finished; the pinch handler reads it too,
        /// so a pinch during a drag that began on the UI does not zoom.
        /// </summary>
        private bool isUGUITouched;
        /// <summary>
        /// Eye clear collider found by the previous eyelash paint event; comparing it with the new
        /// one keeps eye animations from restarting while the touch stays on the same collider.
        /// </summary>
        MakeupClearColliderTag m_CurCollider;
        /// <summary>
        /// False while an eyelash eye animation holds auto switching off; set back to true, with
        /// auto switching re-enabled, once a paint event lands outside every eye collider.
        /// </summary>
        bool m_EyeAnimationEnable = true;
        [Inject]
        public DragGestureSignal dragGestureSignal { get; set; }
        [Inject]
        public PinchGestureSignal pinchGestureSignal { get; set; }
        [Inject]
        public TallenorMakeupCategoryBtnClickSignal makeupCategoryBtnClickSignal { get; set; }
        [Inject]
        public TallenorMakeupItemBtnStartDragSignal makeupItemBtnStartDragSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintSignal makeupPaintSignal { get; set; }
        [Inject]
        public TallenorMakeupPaintEndSignal tallenorMakePaintEndSignal {get;set;}
        protected override void initCharacter()
        {
            base.initCharacter();
            m_CurRole.gameObject.SetActive(true);
            GetComponent<TallenorMakeupControl>().Init(m_CurRole.Body);
            // A new MakeupAnimationData is created on each init and passed to the animation
            // component; later SetEnableSwitch calls go through this field.
            CurAniData = new MakeupAnimationData();
            m_CurRole.Animation.SetAnimatorController("Makeup_animator");
            m_CurRole.Animation.SetAnimationData(CurAniData);
            m_CurRole.Animation.Play("face_standby");
        }
        protected override void AddListeners()
        {
            base.AddListeners();
            // Each signal added here is removed with the same handler in RemoveListeners, so the
            // two lists must be kept in step.
            dragGestureSignal.AddListener(OnSceneDrag);
            pinchGestureSignal.AddListener(OnScenePinch);
            makeupCategoryBtnClickSignal.AddListener(OnMakeupCategoryClick);
            makeupItemBtnStartDragSignal.AddListener(OnMakeupItemStartDrag);
            makeupPaintSignal.AddListener(EyelashAnimationControl);
            tallenorMakePaintEndSignal.AddListener(OnItemEndDrag);
        }
        protected override void RemoveListeners()
        {
            // Own listeners are removed before base.RemoveListeners, the reverse of AddListeners,
            // where the base runs first.
            dragGestureSignal.RemoveListener(OnSceneDrag);
            pinchGestureSignal.RemoveListener(OnScenePinch);
            makeupCategoryBtnClickSignal.RemoveListener(OnMakeupCategoryClick);
            makeupItemBtnStartDragSignal.RemoveListener(OnMakeupItemStartDrag);
            makeupPaintSignal.RemoveListener(EyelashAnimationControl);
            tallenorMakePaintEndSignal.RemoveListener(OnItemEndDrag);
            base.RemoveListeners();
        }
        #region GestureListeners
        private void OnSceneDrag(DragGesture pDragGesture)
        {
            switch (pDragGesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    isUGUITouched = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_UICollider);
                    break;
                case ContinuousGesturePhase.Updated:
                    if (!isUGUITouched)
                    {
                        // Manual rotation is skipped while a LeanTween, such as the turn from
                        // MakeCharacterFaceToCamera, is still running on the character, so the
                        // drag does not fight the tween.
                        if (!LeanTween.isTweening(m_CurRole.gameObject))
                        {
                            // Half a degree of yaw per unit of horizontal drag, negated; e.g.
                            // DeltaMove.x of 20 rotates by -10 degrees.
                            m_CurRole.transform.Rotate(0f, -pDragGesture.DeltaMove.x * 0.5f, 0f);
                        }
                    }
                    break;
                case ContinuousGesturePhase.Finished:
                    isUGUITouched = false;
                    break;
            }
        }
        private void OnScenePinch(PinchGesture pPinchGesture)
        {
            switch (pPinchGesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    // Stops CCAction actions on the camera when the pinch begins, before the
                    // manual zoom moves it.
                    CCAction.Stop(Camera.main.gameObject);
                    break;
                case ContinuousGesturePhase.Updated:
                    // Relies on the flag set by the drag handler; the pinch does no UI hit test of
                    // its own.
                    if (isUGUITouched == false)
                    {
                        Vector3 targetLocalPos = Camera.main.transform.localPosition;
                        // Moves against the far-minus-near direction; with defaults (0,0,0.3),
                        // Delta 10 and deltaTime 0.02 give 0.3*10*0.02*0.15 = 0.009 off z, so a
                        // positive delta moves toward the near position.
                        targetLocalPos -= ((m_CameraFarPos - m_CameraNearPos) * pPinchGesture.Delta * Time.deltaTime * 0.15f);
                        // Each axis is clamped to the range spanned by the near and far positions;
                        // with the defaults x and y are equal in both, so only z can change,
                        // within 0.51..0.81.
                        targetLocalPos.x = CheckValue(targetLocalPos.x, m_CameraNearPos.x, m_CameraFarPos.x);
                        targetLocalPos.y = CheckValue(targetLocalPos.y, m_CameraNearPos.y, m_CameraFarPos.y);
                        targetLocalPos.z = CheckValue(targetLocalPos.z, m_CameraNearPos.z, m_CameraFarPos.z);
                        Camera.main.transform.localPosition = targetLocalPos;
                    }
                    break;
                case ContinuousGesturePhase.Finished:
                    break;
            }
        }

        /// <summary>
        /// Clamps value between x and y whatever their order; e.g. CheckValue(0.9, 0.81, 0.51)
        /// returns 0.81.
        /// </summary>
        private float CheckValue(float value, float x, float y)
        {
            float _min, _max;
            if(x > y)
            {
                _min = y;
                _max = x;
            }
            else
            {
                _min = x;
                _max = y;
            }
            return Mathf.Clamp(value, _min, _max);
        }
        #endregion

        #region PublicFunc


        private void OnMakeupCategoryClick(TallenorMakeupCategoryButton pButton)
        {
            MakeCharacterFaceToCamera();
            // A category click zooms out to m_CameraFarPos, while an item drag zooms in.
            ZoomCameraToCharacter(false);
        }

        private void OnMakeupItemStartDrag(TallenorMakeupItemButton pButton)
        {
            MakeCharacterFaceToCamera();
            ZoomCameraToCharacter(true);
            // Starts the category's face animation; OnItemEndDrag ends it with OnStart false.
            PlayCharacterAnimation(pButton.MakeupItemData.Category, true);
        }
        private void OnItemEndDrag(TallenorMakeupCategory _category)
        {
            PlayCharacterAnimation(_category, false);
        }

        private void EyelashAnimationControl(Vector2 screenPos, TallenorMakeupCategory _ItemCategory)
        {
            if (_ItemCategory != TallenorMakeupCategory.Eyelash)
            {
                return;
            }
            MakeupClearColliderTag _preTag = m_CurCollider;
            // Eye collider under the screen point, or null when none is hit.
            m_CurCollider = MakeupClearTool.GetTouchClearTag(MakeupClearTag.Eye,screenPos);

            // Off every eye collider, auto switching is restored once; m_EyeAnimationEnable keeps
            // it from being re-enabled on every paint event.
            if (m_CurCollider == null)
            {

                if(!m_EyeAnimationEnable)
                { 
                    m_EyeAnimationEnable = true;
                    m_CurRole.Animation.SetAutoSwithEnable(true);
                }
                return;
            }
            bool _hasLocalChange = m_CurCollider != null && m_CurCollider != _preTag;
            // A touch still on the previous collider returns here, so the offset and animation
            // below run only when a new collider is entered.
            if (!_hasLocalChange)
            {
                return;
            }
            // Positive local x plays "face_eyeblack_left" and moves the collider's parent to x
            // -0.04; otherwise "face_eyeblack_right" is played and the parent moves to x +0.04.
            bool _isRight = m_CurCollider.transform.localPosition.x > 0;
            if (_isRight)
            {
                m_CurRole.Animation.SetAutoSwithEnable(false);
                m_CurCollider.transform.parent.localPosition = new Vector3(-0.04f, 0, 0);
                m_EyeAnimationEnable = false;
                // Play is skipped when layer 0 is already in that state, so a running animation is
                // not restarted.
                if (!m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_eyeblack_left"))
                {
                    m_CurRole.Animation.Play("face_eyeblack_left");
                }
            }
            else
            {
                m_CurRole.Animation.SetAutoSwithEnable(false);
                m_CurCollider.transform.parent.localPosition = new Vector3(0.04f, 0, 0);
                m_EyeAnimationEnable = false;
                if (!m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_eyeblack_right"))
                {
                    m_CurRole.Animation.Play("face_eyeblack_right");
                }
            }

        }

        /// <summary>
        /// Called with OnStart true when an item drag starts and false when it ends; categories
        /// missing from both switches do nothing. Brow, eye color, lip, cheek and painting keep the
        /// standby face and pause switching through CurAniData, while eyeliner and eyeshadow close
        /// the eyes with auto switching off.
        /// </summary>
        public void PlayCharacterAnimation(TallenorMakeupCategory _category,bool OnStart)
        {
            if (OnStart)
            {
                switch (_category)
                {
                    case TallenorMakeupCategory.Eyebrow:
                    case TallenorMakeupCategory.Eyecolor:
                    case TallenorMakeupCategory.Lipgloss:
                    case TallenorMakeupCategory.Lipstick:
                    case TallenorMakeupCategory.Cheek:
                    case TallenorMakeupCategory.Painting:
                        if (!m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_standby"))
                        {
                            m_CurRole.Animation.Play("face_standby");
                        }
                        CurAniData.SetEnableSwitch(false);
                        break;
                    case TallenorMakeupCategory.Eyeline:
                    case TallenorMakeupCategory.Eyeshadow:
                        m_CurRole.Animation.Play("face_close_eye");
                        m_CurRole.Animation.SetAutoSwithEnable(false);
                        break;

                }
            }
            else
            {
                switch (_category)
                {
                    case TallenorMakeupCategory.Eyebrow:
                    case TallenorMakeupCategory.Eyecolor:
                    case TallenorMakeupCategory.Lipgloss:
                    case TallenorMakeupCategory.Lipstick:
                    case TallenorMakeupCategory.Cheek:
                    case TallenorMakeupCategory.Painting:
                        // Undoes the SetEnableSwitch(false) made when the drag started.
                        CurAniData.SetEnableSwitch(true);
                        break;
                    case TallenorMakeupCategory.Eyeline:
                    case TallenorMakeupCategory.Eyeshadow:
                        // Reverses the closed eyes and disabled auto switching set when the drag
                        // started.
                        m_CurRole.Animation.Play("face_open_eye");
                        m_CurRole.Animation.SetAutoSwithEnable(true);                        
                        break;

                }
            }
        }

        /// <summary>
        /// The clear tool turns her to the camera and zooms as an item drag does.
        /// </summary>
        public void CameraCharacter(bool zoomIn)
        {
            MakeCharacterFaceToCamera();
            ZoomCameraToCharacter(zoomIn);
        }

        /// <summary>
        /// This scene shows no guide.
        /// </summary>
        public void StopGuide()
        {
        }

        private void PlayCharacterAnimation(CCAnimationData animData, bool forcePlay = false)
        {
            
        }
        #endregion

        #region PrivateFunc
        /// <summary>
        /// 将角色面部（额头跟鼻尖）指向相机
        /// </summary>
        public void MakeCharacterFaceToCamera()
        {
            // Stops CCAction actions on the character before the new turn is tweened.
            CCAction.Stop(m_CurRole.gameObject);
            Vector3 _dir = Camera.main.transform.position - m_CurRole.transform.position;
            // The direction is flattened to the horizontal plane so the character only yaws toward
            // the camera and does not tilt.
            _dir.y = 0f;
            Quaternion _rot = Quaternion.LookRotation(_dir);
            float _angle = Quaternion.Angle(m_CurRole.transform.rotation, _rot);
            // Tween time is angle/360 seconds, e.g. a 90 degree turn takes 0.25 s; differences of
            // 0.1 degrees or less skip the tween.
            if (_angle > 0.1f)
            {
                LeanTween.rotateY(m_CurRole.gameObject, _rot.eulerAngles.y, _angle / 360f).setEase(LeanTweenType.easeOutQuad);
            }
        }

        /// <summary>
        /// 相机拉近，拉远
        /// </summary>
        private void ZoomCameraToCharacter(bool zoomIn)
        {
            Transform _cam = Camera.main.transform;
            CCAction.Stop(_cam.gameObject);

            Vector3 _endPos = zoomIn ? m_CameraNearPos : m_CameraFarPos;
            // Distance between local positions; the tween runs at 0.25 units per second, so the
            // full 0.3 default range takes 1.2 s, and under 0.01 nothing is tweened.
            float _distance = Vector3.Distance(_endPos, _cam.localPosition);
            if (_distance > 0.01f)
            {
                LeanTween.moveLocal(_cam.gameObject, _endPos, _distance / 0.25f).setEase(LeanTweenType.easeOutQuad);
            }
        }


        #endregion
    }
}
