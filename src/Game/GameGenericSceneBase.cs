using System;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The scene of the three main roles: they stand in a line-up; where the scene picks by tap, a
	/// tap on one leaves her alone in the middle role's place, the others hidden, and moves the camera
	/// to her (CameraFinishSignal); NeedCameraSignal brings the camera back and her to her own place
	/// and turn (the scene shows the others). Back leaves for BackSceneID, the map unless set.
	/// Leaving the scene ends it: PlayEnd, then Clear (unless the next scene leads back here).
	/// A salon's scene counts as entered once it starts, and as finished by its done button ("right"
	/// or Common_Complete).
	/// </summary>
	public class GameGenericSceneBase : TallenorGenericSceneBase
	{
		private const float CameraMoveTime = 0.8f;

		[SerializeField]
		protected TallenorSceneID m_SceneID;

		/// <summary>
		/// Whether a tap on a role picks her (the dress-up); the other scenes pick their own way.
		/// </summary>
		[SerializeField]
		private bool m_TapToPick;

		protected TallenorRoleEntity[] m_Roles;
		protected TallenorRoleEntity m_CurRole;
		protected GenericSceneStatus m_CurSceneStatus = GenericSceneStatus.SelectCharacter;
		private TallenorSceneID m_BackSceneID = TallenorSceneID.Map;
		private Vector3 m_LineUpCameraPos;
		private Quaternion m_LineUpCameraRot;
		private bool m_CameraMoving;
		private TallenorRoleEntity m_PickedRole;
		private Vector3 m_PickedRolePos;
		private Quaternion m_PickedRoleRot;

		[Inject]
		public TallenorRoleControl roleControl { get; set; }

		[Inject]
		public GameGlobalData gameGlobalData { get; set; }

		[Inject]
		public TallenorGlobalRecordModel GlobalRecordModel { get; set; }

		[Inject]
		public TapGestureSignal selectTapSignal { get; set; }

		[Inject]
		public CameraFinishSignal cameraFinishSignal { get; set; }

		[Inject]
		public NeedCameraSignal cameraBackSignal { get; set; }

		public GameGlobalData GlobalData
		{
			get { return gameGlobalData; }
		}

		public TallenorRoleEntity[] Roles
		{
			get { return m_Roles; }
		}

		public TallenorSceneID BackSceneID
		{
			set { m_BackSceneID = value; }
		}

		protected override void Start()
		{
			base.Start();
			gameGlobalData.CurSceneID = m_SceneID;
			gameGlobalData.AddEnterScene(SceneManager.GetActiveScene().name);
			initScene();
			initCharacter();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			selectTapSignal.AddListener(OnSelectTap);
			cameraBackSignal.AddListener(OnCameraBack);
		}

		protected override void RemoveListeners()
		{
			selectTapSignal.RemoveListener(OnSelectTap);
			cameraBackSignal.RemoveListener(OnCameraBack);
			base.RemoveListeners();
		}

		protected override void OnUnRegister()
		{
			PlayEnd();
			// Left for a scene that leads back here (the contest's salon detours), the scene is not
			// over: only its roles are put away.
			if (gameGlobalData.BackToSceneID != TallenorSceneID.None && gameGlobalData.BackToSceneID == m_SceneID)
			{
				cleanCharacter();
			}
			else
			{
				Clear();
			}
			base.OnUnRegister();
		}

		protected virtual void initScene()
		{
		}

		/// <summary>
		/// Gets the three main roles, hidden; the scene shows and places them. The current role is
		/// the role control's.
		/// </summary>
		protected virtual void initCharacter()
		{
			m_CurRole = roleControl.CurRole;
			m_Roles = new TallenorRoleEntity[gameGlobalData.MainRoleNames.Count];
			for (int i = 0; i < m_Roles.Length; i++)
			{
				Pair<GameRoleID, string> role = gameGlobalData.MainRoleNames[i];
				m_Roles[i] = roleControl.GetOrCreateMainRole(gameGlobalData.GetRoleConfigID(role.First), role.Second);
				m_Roles[i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Hides the main roles again, their idle clips stopped, each back at her own place and turn,
		/// for the next scene.
		/// </summary>
		protected virtual void cleanCharacter()
		{
			if (m_Roles == null)
			{
				return;
			}
			foreach (TallenorRoleEntity role in m_Roles)
			{
				if (role != null)
				{
					LeanTween.cancel(role.gameObject);
					role.Animation.SetAutoSwithEnable(false);
					role.gameObject.SetActive(false);
					role.transform.localPosition = Vector3.zero;
					role.transform.localRotation = Quaternion.identity;
				}
			}
		}

		/// <summary>
		/// The scene's own end, before it is cleared.
		/// </summary>
		protected virtual void PlayEnd()
		{
		}

		public virtual void Clear()
		{
			cleanCharacter();
		}

		protected override void OnBackButtonClick()
		{
			TallenorMainController.EnterScene(m_BackSceneID);
		}

		protected override void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID buttonID)
		{
			if (buttonID == TallenorUIButtonID.Common_Complete)
			{
				gameGlobalData.AddCompleteScene(SceneManager.GetActiveScene().name);
			}
		}

		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			if (buttonName == "right")
			{
				gameGlobalData.AddCompleteScene(SceneManager.GetActiveScene().name);
			}
		}

		private void OnSelectTap(TapGesture gesture)
		{
			RaycastHit hit;
			if (!m_TapToPick || m_CurSceneStatus != GenericSceneStatus.SelectCharacter || m_CameraMoving || m_Roles == null
				|| !TallenorMainController.Instance.TouchEnable || !Physics.Raycast(Camera.main.ScreenPointToRay(gesture.Position), out hit))
			{
				return;
			}
			TallenorRoleEntity role = hit.collider.GetComponent<TallenorRoleEntity>();
			if (role != null && Array.IndexOf(m_Roles, role) >= 0)
			{
				MoveCameraToRole(role);
			}
		}

		/// <summary>
		/// The role takes the middle role's place, the others are hidden, and the camera slides
		/// across until she is in the middle of the view.
		/// </summary>
		private void MoveCameraToRole(TallenorRoleEntity role)
		{
			Transform cam = Camera.main.transform;
			m_LineUpCameraPos = cam.position;
			m_LineUpCameraRot = cam.rotation;
			m_PickedRole = role;
			m_PickedRolePos = role.transform.localPosition;
			m_PickedRoleRot = role.transform.localRotation;
			role.transform.localPosition = m_Roles[m_Roles.Length / 2].transform.localPosition;
			foreach (TallenorRoleEntity other in m_Roles)
			{
				other.gameObject.SetActive(other == role);
			}
			m_CameraMoving = true;
			TallenorMainController.Instance.TouchEnable = false;
			Vector3 target = new Vector3(role.transform.position.x, cam.position.y, cam.position.z);
			LeanTween.move(cam.gameObject, target, CameraMoveTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
			{
				m_CameraMoving = false;
				cameraFinishSignal.Dispatch(role);
			});
		}

		private void OnCameraBack()
		{
			Transform cam = Camera.main.transform;
			LeanTween.cancel(cam.gameObject);
			cam.rotation = m_LineUpCameraRot;
			m_PickedRole.transform.localPosition = m_PickedRolePos;
			m_PickedRole.transform.localRotation = m_PickedRoleRot;
			LeanTween.move(cam.gameObject, m_LineUpCameraPos, CameraMoveTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
			{
				TallenorMainController.Instance.TouchEnable = true;
			});
		}
	}
}
