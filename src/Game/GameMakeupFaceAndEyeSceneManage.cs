/*
 * Runs a face and eye makeup scene with three characters, starting in a selection lineup and
 * moving into close-up editing of one picked role. Button names from the base scene go to
 * SwitchRole, and SwitchRoleEffect then centers that role, resets its head and eyelash textures,
 * moves the camera in and sets the status to Normal. While editing, gesture signals rotate the
 * role and zoom the camera, and makeup drag signals play animations and guides. BackEffect
 * reverses this and sets the status back to SelectCharacter. curAniDataList, Roles and the fixed
 * indices 0 to 2 must stay in the same order throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
namespace Game{
	
	public class GameMakeupFaceAndEyeSceneManage :GameGenericSceneBase, IMakeupScene{

		/// <summary>
		/// Camera position for the three-role lineup; Start, BackEffect and the pinch gate all
		/// depend on its x of 0.
		/// </summary>
		Vector3 CameraPosChar = new Vector3(0, 1.6f, 2.15f);
		[SerializeField]
		GameObject[] m_Gesture;

		/// <summary>
		/// Raised on each role pick and not read anywhere in this class.
		/// </summary>
		int m_SelectCount;
		CCCharacterAnimation MakeupRoleAnimation;
		/// <summary>
		/// Animation data of the picked role, assigned only in SwitchRoleEffect, so
		/// PlayCharacterAnimation needs a role to be picked first.
		/// </summary>
		MakeupAnimationData curAniData;
		List<MakeupAnimationData> curAniDataList = new List<MakeupAnimationData>();
		[SerializeField]
		Collider m_UICollider;
		/// <summary>
		/// Set on each finger down when the touch hits m_UICollider; drag rotation and pinch zoom
		/// are skipped while it holds.
		/// </summary>
		bool isUGUITouched = false;
		/// <summary>
		/// Records that an eye-closing animation was started, so the matching open animation plays
		/// only once afterwards.
		/// </summary>
		bool close = false;
		/// <summary>
		/// Renderers hidden by setCharacter, shown again by PlayEnd.
		/// </summary>
		List<SkinnedMeshRenderer> HideArray = new List<SkinnedMeshRenderer>();
		TallenorMakeupCategory category;
		/// <summary>
		/// Off until the camera tween after a role pick ends, and off again in BackEffect.
		/// </summary>
		bool CanRotate;
		/// <summary>
		/// Blocks ZoomCameraToCharacter while a role switch is still moving the camera.
		/// </summary>
		bool DonotMove;
		public GridLayoutGroup m_Category;
		[SerializeField]
		GameObject UIItem;
		[SerializeField]
		Transform UINormalPos, UIHidePos;
		[SerializeField]
		Transform m_NameUI;
		[SerializeField]
		Vector3 m_CameraNearPos = new Vector3(-0.067f, 1.56f, 0.626f);
		[SerializeField]
		Vector3 m_CameraFarPos = new Vector3(-0.096f, 1.56f, 0.81f);
		[SerializeField]
		Image m_HomeButton;
		[SerializeField]
		GameObject m_BackUI;
		[SerializeField]
		Image m_VButton;
		[SerializeField]
		MakeupGuideControl m_Controller;
		[SerializeField]
		MakeupGestureControl gesture;
		bool IsDes = false;
		[SerializeField]
		protected Texture2D m_HeadTexture;    // <para>The head texture.</para>
		[SerializeField]
		protected Texture2D m_HeadDetailLayer;    // <para>The head detail layer textyre</para>
		[SerializeField]
		protected Texture2D m_HeadUV2;    // <para>The head uv2 layer.</para>
		[SerializeField]
		protected Texture2D m_EyelashTexture;
		/// <summary>
		/// Names of roles that have been picked, with no duplicates; BackEffect reads its count to
		/// show an interstitial.
		/// </summary>
		List<string> m_NameList = new List<string>();

		[Inject]
		public DownEventSignal m_DownSingal{ get; set; }

		[Inject]
		public TapGestureSignal tapGestureSignal{ get; set; }

		[Inject]
		public DragGestureSignal dragGestureSignal{ get; set; }

		[Inject]
		public PinchGestureSignal pinchGestureSignal{ get; set;}

		[Inject]
		public TallenorMakeupCategoryBtnClickSignal makeupCategoryBtnClickSignal{ get; set; }

		[Inject]
		public TallenorMakeupItemBtnStartDragSignal makeupItemBtnStartDragSignal{ get; set; }

		[Inject]
		public TallenorMakeupPaintSignal makeupPaintSignal{ get; set; }

		[Inject]
		public TallenorMakeupPaintEndSignal tallenorMakePaintEndSignal{ get; set;}

		[Inject]
		public GameGlobalData m_GameData{get;set;}

		protected override void Start()
		{
			base.Start();

			// Input.multiTouchEnabled is turned back on in PlayEnd.
			Camera.main.transform.position = CameraPosChar;
			Input.multiTouchEnabled = false;

			// When a return scene is set, the home button takes the back button's sprite.
			if(gameGlobalData.BackToSceneID != TallenorSceneID.None)
			{
				m_HomeButton.sprite = m_BackUI.transform.GetComponent<Image>().sprite;
				BackSceneID = gameGlobalData.FrontSceneID;
			}
			// Random.Range with ints excludes the upper bound, so one of indices 0, 1 or 2 is
			// shown and m_Gesture needs at least three entries.
			m_Gesture [UnityEngine.Random.Range (0, 3)].SetActive (true);
			// Each paint reported by the makeup control is passed on by name as an achievement;
			// RemoveListeners clears this callback.
			this.GetComponent<TallenorMakeupControl> ().OnPaintCallback = (string name) => {
				GameCenterData.Instance.SetMakeUpAchievements(name);
			};
		}
		protected override void initCharacter()
		{
			base.initCharacter();
			setCharacter();
			
		}
		/// <summary>
		/// Builds one MakeupAnimationData per role in Roles order, so curAniDataList[i] belongs to
		/// Roles[i].
		/// </summary>
		public void setCharacter(){
			foreach(TallenorRoleEntity role in Roles)
			{
				MakeupAnimationData data = new MakeupAnimationData();
				curAniDataList.Add(data);
				role.gameObject.SetActive(true);

				SkinnedMeshRenderer[] renders = role.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
				for(int i=0;i<renders.Length;i++)
				{
					// Renderers whose names contain "glasses" are hidden during makeup and kept
					// for PlayEnd.
					if(renders[i].name.Contains("glasses"))
					{
						renders[i].gameObject.SetActive(false);
						HideArray.Add(renders[i]);
					}
				}

				// The animation component is found or added on the role's first child; after the
				// loop the field holds the last role's component.
				MakeupRoleAnimation = role.transform.GetChild(0).gameObject.GetOrAddComponent<CCCharacterAnimation>();
				MakeupRoleAnimation.SetAnimationData(data);
				MakeupRoleAnimation.SetAnimatorController("Makeup_animator");
				 MakeupRoleAnimation.Play("face_standby");

				MakeupRoleAnimation.SetAutoSwithEnable(true);
				MakeupRoleAnimation.SetCrossEnable(true);
				GetComponent<TallenorMakeupControl>().Clear();
			}
			// Roles 0 and 2 stand half a unit to each side, turned 13 degrees inward; this needs
			// at least three roles.
			Roles[0].transform.localPosition = Vector3.left*0.5f;
			Roles[0].transform.eulerAngles = new Vector3(0, 13, 0);

			Roles[2].transform.localPosition = Vector3.right*0.5f;
			Roles[2].transform.eulerAngles = new Vector3(0, -13, 0);
			// Clean runs last so every role starts with the default head and eyelash textures.
			Clean ();
		}
		protected override void AddListeners()
		{
			base.AddListeners();
			m_DownSingal.AddListener(OnSceneDown);
			dragGestureSignal.AddListener(new System.Action<DragGesture>(OnSceneDrag));
			pinchGestureSignal.AddListener(new System.Action<PinchGesture>(OnScenePinch));
			makeupCategoryBtnClickSignal.AddListener(new System.Action<TallenorMakeupCategoryButton>(OnMakeupCategoryClick));
			makeupItemBtnStartDragSignal.AddListener(new System.Action<TallenorMakeupItemButton>(OnMakeupItemStartDrag));
			tallenorMakePaintEndSignal.AddListener (new Action<TallenorMakeupCategory>(OnItemEndDrag));

		}
		protected override void RemoveListeners()
		{
			m_DownSingal.RemoveListener(OnSceneDown);
			dragGestureSignal.RemoveListener(new System.Action<DragGesture>(OnSceneDrag));
			pinchGestureSignal.RemoveListener(new System.Action<PinchGesture>(OnScenePinch));
			makeupCategoryBtnClickSignal.RemoveListener(new System.Action<TallenorMakeupCategoryButton>(OnMakeupCategoryClick));
			makeupItemBtnStartDragSignal.RemoveListener(new System.Action<TallenorMakeupItemButton>(OnMakeupItemStartDrag));
			tallenorMakePaintEndSignal.RemoveListener (new Action<TallenorMakeupCategory>(OnItemEndDrag));
			GetComponent<TallenorMakeupControl>().OnPaintCallback = null;
			base.RemoveListeners();
		}

		protected override void PlayEnd()
		{
			base.PlayEnd();
			Input.multiTouchEnabled = true;
			foreach(SkinnedMeshRenderer sm in HideArray)
			{
				sm.gameObject.SetActive(true);
			}
			GetComponent<TallenorMakeupControl>().Clear();
		}


		private void OnSceneDown(FingerDownEvent downEvent) {
			// Hit-tests the UI collider with the UI camera on every touch down; OnSceneDrag clears
			// the result when a drag finishes.
			isUGUITouched = CCCollider.IsTouchCollider(ZenmeNia.TallenorMainController.UICamera, m_UICollider);
			// The gesture hint is removed on the first touch after a role has been picked. IsDes
			// is raised at the end of SwitchRoleEffect.
			if(IsDes){
				if(gesture!=null){
					Destroy(gesture.transform.parent.gameObject);
				}
				IsDes = false;
			}
		}

		private void OnSceneDrag(DragGesture pDragGesture) {
			if(!CanRotate)return;
			switch (pDragGesture.Phase) {
			case ContinuousGesturePhase.Started:
				break;
			case ContinuousGesturePhase.Updated:
				// Rotation is skipped while a LeanTween runs on the role, such as the turn from
				// MakeCharacterFaceToCamera; a drag of 20 along x turns it by -10 degrees.
				if(!isUGUITouched && !LeanTween.isTweening(m_CurRole.gameObject)) {
						m_CurRole.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
					}
				break;

			case ContinuousGesturePhase.Finished:
				isUGUITouched = false;
				break;
			}
		}

		private void OnScenePinch(PinchGesture pPinchGesture) {
			// Pinch works only when camera x is at or below -0.06 or at least 0.4; the lineup
			// position (x 0) is rejected, while both close-up positions (x -0.067 and -0.096)
			// pass.
			if(0.4f >Camera.main.transform.position.x)
			{
				if(Camera.main.transform.position.x > -0.06F)
					return;
			}


			switch (pPinchGesture.Phase) {
			case ContinuousGesturePhase.Started:
				// A new pinch stops any running camera action so the tweens do not fight the
				// manual zoom.
				CCAction.Stop(Camera.main.gameObject);

				break;
			case ContinuousGesturePhase.Updated:
				if(!isUGUITouched){
					Vector3 pos = Camera.main.transform.localPosition;
					// The step is the far-minus-near vector scaled by pinch delta, frame time and
					// 0.15; a positive delta moves toward m_CameraNearPos and a negative one
					// toward m_CameraFarPos.
					pos -= (m_CameraFarPos - m_CameraNearPos) * (pPinchGesture.Delta) * Time.deltaTime * 0.15f;
					// Each axis is clamped to the box between the near and far points; y is 1.56
					// at both, so it stays fixed.
					pos.x = CheckValue (pos.x, m_CameraNearPos.x, m_CameraFarPos.x);
					pos.y = CheckValue (pos.y, m_CameraNearPos.y, m_CameraFarPos.y);
					pos.z = CheckValue (pos.z, m_CameraNearPos.z, m_CameraFarPos.z);
					Camera.main.transform.position = pos;
				}
				break;
			}
		}

		/// <summary>
		/// Clamps value between x and y in either order; for the x axis, near -0.067 and far -0.096
		/// give the range -0.096 to -0.067.
		/// </summary>
		float CheckValue(float value, float x, float y){
			float minX;
			float maxX;
			if(x > y){
				minX = y;
				maxX = x;
			} 
			else {
				minX = x;
				maxX = y;
			}
			return Mathf.Clamp(value, minX, maxX);
		}

		/// <summary>
		/// Picking a category turns the role to face the camera and pulls the camera back; the
		/// category is stored for CameraCharacter's guide.
		/// </summary>
		private void OnMakeupCategoryClick(TallenorMakeupCategoryButton pButton) {			
			MakeCharacterFaceToCamera();
			ZoomCameraToCharacter(false);
			category = pButton.MakeupCategoryData.Category;
		}

		/// <summary>
		/// Starting an item drag zooms in and shows the guide for that item's index before the role
		/// animation starts.
		/// </summary>
		private void OnMakeupItemStartDrag(TallenorMakeupItemButton pButton) {

			MakeCharacterFaceToCamera();
			ZoomCameraToCharacter(true);
			PlayGuide(pButton);
			PlayCharacterAnimation(pButton.MakeupItemData.Category, true );



		}
		private void OnItemEndDrag(TallenorMakeupCategory _category){
			StopGuide();
			PlayCharacterAnimation(_category, false);
		}

		/// <summary>
		/// With OnStart true it sets the pose for painting, and with false it undoes it; cases fall
		/// through so each group shares one body.
		/// </summary>
		public void PlayCharacterAnimation(TallenorMakeupCategory _category, bool OnStart){
			if(OnStart) {
				switch(_category) {
				case TallenorMakeupCategory.Eyebrow:

				case TallenorMakeupCategory.Eyecolor:

				case TallenorMakeupCategory.Lipgloss:

				case TallenorMakeupCategory.Lipstick:

				case TallenorMakeupCategory.Cheek:

				case TallenorMakeupCategory.Painting:
					// Face categories make sure the role is in face_standby and stop it switching
					// idle animations until the drag ends.
					if(!m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_standby")) {
						m_CurRole.Animation.Play(new CCAnimationData("face_standby", string.Empty, WrapMode.Once));
						
					}
					curAniData.SetEnableSwitch(false);
					break;
				// Eyelash freezes the face and turns off automatic switching; the end branch
				// restarts switching only if face_stop is still the current state.
				case TallenorMakeupCategory.Eyelash:	
					m_CurRole.Animation.Play("face_stop");
					m_CurRole.Animation.SetAutoSwithEnable(false);
					break;
				case TallenorMakeupCategory.Eyeline:

				case TallenorMakeupCategory.Eyeshadow:
					// Eyeline and eyeshadow close the eyes; close lets the end branch open them
					// only once.
					m_CurRole.Animation.Play("face_close_eye");
					close = true;
					m_CurRole.Animation.SetAutoSwithEnable(false);
					break;

				}
			} else {

				switch(_category) {
				case TallenorMakeupCategory.Eyebrow:
					
				case TallenorMakeupCategory.Eyecolor:
					
				case TallenorMakeupCategory.Lipgloss:
					
				case TallenorMakeupCategory.Lipstick:
					
				case TallenorMakeupCategory.Cheek:
					
				case TallenorMakeupCategory.Painting:
					curAniData.SetEnableSwitch(true);
					break;
				case TallenorMakeupCategory.Eyelash:
					if(m_CurRole.Animation.animator.GetCurrentAnimatorStateInfo(0).IsName("face_stop")){
						m_CurRole.Animation.SwitchAnimation();
						m_CurRole.Animation.SetAutoSwithEnable(true);
					}
					break;
				case TallenorMakeupCategory.Eyeline:
					
				case TallenorMakeupCategory.Eyeshadow:
					if(close)
					{
						close = false;
						m_CurRole.Animation.Play("face_open_eye");
					}
					m_CurRole.Animation.SetAutoSwithEnable(true);
					break;
				}
			}
		}
		
		public void CameraCharacter(bool zoomIn){
			MakeCharacterFaceToCamera();
			ZoomCameraToCharacter(zoomIn);
			PlayGuide(category);
		}

		/// <summary>
		/// Turns the current role about the y axis only, toward the camera; the tween lasts
		/// angle/360 seconds, so a 90-degree turn takes 0.25 s, and turns under 0.1 degrees are
		/// skipped.
		/// </summary>
		public void MakeCharacterFaceToCamera() {
			CCAction.Stop(m_CurRole.gameObject);
			Vector3 dir = Camera.main.transform.position - m_CurRole.transform.position;
			dir.y = 0;
			Quaternion qua_dir = Quaternion.LookRotation(dir);
			float angle = Quaternion.Angle(m_CurRole.transform.rotation, qua_dir);
			if(angle > .1f) {
				LeanTween.rotateY(m_CurRole.gameObject, qua_dir.eulerAngles.y, angle/360).setEase(LeanTweenType.easeOutQuad);
				}
		}

		/// <summary>
		/// The tween runs at 0.25 units per second; from far to near is about 0.186 units, so about
		/// 0.75 s, and moves under 0.01 are skipped.
		/// </summary>
		private void ZoomCameraToCharacter(bool zoomIn){
			if(DonotMove) return;
			Transform camera = Camera.main.transform;
			CCAction.Stop(camera.gameObject);
			Vector3 cameraEndPos = zoomIn ? m_CameraNearPos : m_CameraFarPos;
			float distance = Vector3.Distance(cameraEndPos, camera.localPosition);

			if(distance > .01f) {
				LeanTween.moveLocal(camera.gameObject, cameraEndPos, distance/0.25f).setEase(LeanTweenType.easeOutQuad);
			}
		}
		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName) {
			base.OnButtonClickWithButtonName(button, pButtonName);
			// "right" leaves the scene: to the stored return scene if one is set, else from eyes
			// to face, else to the contest; any other name is treated as a role pick.
			if(pButtonName == "right") {
				if (gameGlobalData.BackToSceneID != TallenorSceneID.None)
				{
				 	TallenorMainController.EnterScene(gameGlobalData.BackToSceneID);		
				}
				else if (gameGlobalData.CurSceneID == TallenorSceneID.MakeupEyes)
				{
					TallenorMainController.EnterScene(TallenorSceneID.MakeupFace);
				}
				else
				{
					TallenorMainController.EnterScene(TallenorSceneID.Contest);
				}
			}
			else
				SwitchRole(pButtonName);
		}

		protected override void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID buttonID)
		{
			base.OnButtonClickWithButtonId(button, buttonID);
			if(buttonID == TallenorUIButtonID.Common_Return) {
				OnBackButtonClick();
			}
			
		}
		
		//叉叉按鈕返回
		protected override void OnBackButtonClick() {
			// In Normal status, back returns to the character lineup instead of leaving the scene.
			if(m_CurSceneStatus == GenericSceneStatus.Normal) {
				StartCoroutine(BackEffect());
			}else {
				base.OnBackButtonClick();
			}
		}

		IEnumerator BackEffect(){
			// Touch stays off for the whole sequence, about 1.7 s of waits plus the tweens.
			TallenorMainController.Instance.TouchEnable = false;

			CanRotate = false;
			LeanTween.moveLocalX(m_BackUI.gameObject, -72, 0.2f);
			MakeCharacterFaceToCamera();
		
			GetComponent<TallenorMakeupControl>().Clear();
			LeanTween.move(UIItem, UIHidePos.position, 1f);
			// The roles return to the lineup only after the camera reaches CameraPosChar, and the
			// name UI and buttons come back after the last role arrives.
			LeanTween.moveLocal(Camera.main.gameObject, CameraPosChar, 1f).setOnComplete(() => {
				LeanTween.move(Roles[0].gameObject, Vector3.left * 0.5f, 0.5f);
				LeanTween.move(Roles[1].gameObject, Vector3.zero, 0.5f);
				LeanTween.move(Roles[2].gameObject, Vector3.right * 0.5f, 0.5f).setOnComplete(()=>{
					m_NameUI.localPosition = Vector3.zero;

					LeanTween.moveLocalX(m_HomeButton.gameObject, 68, 0.2f);
					LeanTween.moveLocalX(m_VButton.gameObject, -68, 0.2f);
				});

			});
			yield return new WaitForSeconds(1.5f);
			MakeCharacterFaceToCamera();
			yield return new WaitForSeconds(0.2f);
			// With two names picked an interstitial is shown, and adding an entry lifts the count
			// past 2 so this branch runs at most once per scene instance.
			if(m_NameList.Count == 2)
			{
				StartCoroutine(TallenorMainController.AdsControl.showInterstitial(null));
				m_NameList.Add("hhhhh");
			}

			// SwitchRoleEffect turns switching off for the roles not picked, so every role's data
			// is turned back on here.
			foreach(MakeupAnimationData temp in curAniDataList)
			{
				temp.SetEnableSwitch(true);
			}
			Dictionary<string, object> eventParams = new Dictionary<string, object>( );
			eventParams.Add("Scene", CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID));
			CCFlurry.LogEvent("Back_to_Character_Selection",eventParams);
			m_CurSceneStatus = GenericSceneStatus.SelectCharacter;
			TallenorMainController.Instance.TouchEnable = true;
		}
		
		protected void SwitchRole(string name) {
			// Only the three accepted role names are handled; anything else is ignored.
			if(name != "Mia" && name != "Tallenor" && name != "Marry") return;
			DonotMove = true;
			foreach(GameObject tempg in m_Gesture)
				Destroy(tempg);
			StartCoroutine (SwitchRoleEffect (name));
		}
		
		IEnumerator SwitchRoleEffect(string name) {
			TallenorMainController.Instance.TouchEnable = false;
			
			m_NameUI.localPosition = new Vector3 (0,-900f,0);
			m_Category.enabled = true;

			LeanTween.moveLocalX(m_HomeButton.gameObject, -72, 0.2f);
			LeanTween.moveLocalX(m_VButton.gameObject, 72, 0.2f);
			yield return new WaitForSeconds(0.2f);

			
			// The picked role's textures are reset and it moves to the center, while the others
			// move two units to the side, off stage.
			if(name.Contains("Mia")) {
				CleanRole("Mia");
				curAniData = curAniDataList[0];
				curAniDataList[1].SetEnableSwitch(false);
				curAniDataList[2].SetEnableSwitch(false);
				LeanTween.move(Roles[0].gameObject, Vector3.zero, 0.5f);
				LeanTween.move(Roles[1].gameObject, Vector3.right * 2, 0.5f);
				LeanTween.move(Roles[2].gameObject, Vector3.right * 2, 0.5f);
			} else if(name.Contains("Marry")) {
				CleanRole("Marry");
				curAniData = curAniDataList[2];
				curAniDataList[0].SetEnableSwitch(false);
				curAniDataList[1].SetEnableSwitch(false);
				LeanTween.move(Roles[2].gameObject, Vector3.zero, 0.5f);
				LeanTween.move(Roles[1].gameObject, Vector3.left * 2, 0.5f);
				LeanTween.move(Roles[0].gameObject, Vector3.left * 2, 0.5f);
			} else {
				CleanRole("Tallenor");
				curAniData = curAniDataList[1];
				curAniDataList[0].SetEnableSwitch(false);
				curAniDataList[2].SetEnableSwitch(false);
				LeanTween.move(Roles[1].gameObject, Vector3.zero, 0.5f);
				LeanTween.move(Roles[2].gameObject, Vector3.right * 2, 0.5f);
				LeanTween.move(Roles[0].gameObject, Vector3.left * 2, 0.5f);
			}

			for(int i = 0; i < Roles.Length; i++) {
				// Selection uses exact name equality here, while the branch above uses Contains.
				if(Roles[i].name == name) {
					m_SelectCount++;

					Dictionary<string, object> eventParams = new Dictionary<string, object>( );
					eventParams.Add( CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID), (i+1).ToString()+" of character selected");
					CCFlurry.LogEvent("Character_Selected_per_Scene_Entry", eventParams);

					m_CurRole = Roles[i];
					roleControl.CurRole = m_CurRole;

					yield return new WaitForSeconds(0.5f);
					Debug.LogError(m_CurRole.name);
					// The makeup control is set up on the new body only after the 0.5 s wait lets
					// the move tweens finish.
					GetComponent<TallenorMakeupControl>().Init(m_CurRole.Body);

					CCAction.Move(UIItem, UINormalPos.position, 1f, LeanTweenType.linear);
					// DonotMove and CanRotate are released only when the camera reaches
					// m_CameraFarPos, so zoom and rotation can't interrupt this move.
					LeanTween.moveLocal(Camera.main.gameObject, m_CameraFarPos, 1f).setOnComplete(()=>{
						DonotMove = false;
						CanRotate = true;
						LeanTween.moveLocalX(m_BackUI.gameObject, 68, 0.2f);
					});
				}
			}
			yield return new WaitForSeconds(1.2f);
			if(gesture != null){
				gesture.gameObject.SetActive(true);
			}
			// Lets the next finger down remove the gesture hint.
			IsDes = true;
			if (!m_NameList.Contains (name))
				m_NameList.Add (name);
			m_CurSceneStatus = GenericSceneStatus.Normal;
			TallenorMainController.Instance.TouchEnable = true;
		}
		
		public void PlayGuide(TallenorMakeupItemButton pButton) {
			m_Controller.PlayPosGuide(pButton.MakeupItemData.Category, pButton.MakeupItemData.m_Index);
		}
		
		/// <summary>
		/// An index of -1 asks the guide controller for the category as a whole rather than one
		/// item.
		/// </summary>
		public void PlayGuide(TallenorMakeupCategory category) {
			m_Controller.PlayPosGuide(category, -1);
		}
		
		public void StopGuide() {
			m_Controller.Stop();
		}

		/// <summary>
		/// Resets head and eyelash textures on every role, while CleanRole does the same only for
		/// the role whose name matches.
		/// </summary>
		public void Clean()
		{
			foreach(TallenorRoleEntity role in Roles)
			{
				GameObject _targetGO = role.Body.GetRenderer(TallenorRoleRendererID.Head).gameObject;
				ResetTexture(m_HeadTexture,_targetGO);
				ResetTexture(m_HeadDetailLayer,_targetGO,"_DetailTex1");
				ResetTexture(m_HeadUV2,_targetGO, "_DetailTex2");

				GameObject _eyelashGO = role.Body.GetRenderer(TallenorRoleRendererID.Eyelash).gameObject;
				ResetTexture(m_EyelashTexture,_eyelashGO);

			}
		}

		private void CleanRole(string roleName)
		{
			foreach(TallenorRoleEntity role in Roles)
			{
				if(role.name == roleName)
				{
					GameObject _targetGO = role.Body.GetRenderer(TallenorRoleRendererID.Head).gameObject;
					ResetTexture(m_HeadTexture,_targetGO);
					ResetTexture(m_HeadDetailLayer,_targetGO,"_DetailTex1");
					ResetTexture(m_HeadUV2,_targetGO, "_DetailTex2");

					GameObject _eyelashGO = role.Body.GetRenderer(TallenorRoleRendererID.Eyelash).gameObject;
					ResetTexture(m_EyelashTexture,_eyelashGO);
				}

			}
		}

		/// <summary>
		/// With a null default texture nothing changes; otherwise the default's pixels are copied
		/// into a new ARGB32 texture with no mipmaps and set on the first SkinnedMeshRenderer's
		/// material.
		/// </summary>
		private void ResetTexture(Texture2D _DefaultTexture,GameObject _targetGO,string layer=null)
		{
			if(_DefaultTexture != null)
			{
				// GetPixels32 needs the default texture to be readable; the copy means the
				// material never gets the serialized asset itself.
				Texture2D texture = new Texture2D(_DefaultTexture.width,_DefaultTexture.height,TextureFormat.ARGB32,false);
				texture.SetPixels32(_DefaultTexture.GetPixels32());
				texture.Apply();
				SkinnedMeshRenderer mask = _targetGO.GetComponentInChildren<SkinnedMeshRenderer>();
				// A null or empty layer replaces the main texture; any other name sets that shader
				// property.
				if(string.IsNullOrEmpty(layer))
					mask.material.mainTexture = texture;
				else
					mask.material.SetTexture(layer,texture);
			}
		}
	}

}
