using System.Collections;
using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The cover shoot: the themes drop in; a picked theme dresses the stage, the camera moves in and
	/// the girls pose for the photo. The result opens the photo in the image editor, where the shoot's
	/// fans and the theme's coins fly in, and the shoot locks for six hours. Sure and back leave for
	/// the map.
	/// </summary>
	public class GameCoverShootSceneManage : GameGenericSceneBase
	{
		private const int CameraIndex = 1;
		private const float CameraMoveTime = 1.2f;
		private const float MenuShowTime = 0.8f;

		[SerializeField]
		private CoverShootCameraControl m_CameraControl;

		[SerializeField]
		private CoverShootPhotoView m_PhotoView;

		[SerializeField]
		private CSResultItem m_ResultItem;

		[SerializeField]
		private ImageEditorPopup m_EditorPopup;

		private CSStartItem[] m_StartItems;
		private int m_Coins;

		[Inject]
		public CSStartSelectedSingal startSelectedSignal { get; set; }

		[Inject]
		public GenerateStarSingal generateStarSignal { get; set; }

		protected override void initScene()
		{
			CovershootRecordData.Instance.AddEnterTime();
			m_StartItems = FindObjectsOfType<CSStartItem>();
			foreach (CSStartItem item in m_StartItems)
			{
				item.InitPosition();
				item.Show();
				item.onPhotoClick = OnStartItemClick;
			}
		}

		/// <summary>
		/// The three girls stand in a row facing the camera.
		/// </summary>
		protected override void initCharacter()
		{
			base.initCharacter();
			for (int i = 0; i < m_Roles.Length; i++)
			{
				m_Roles[i].gameObject.SetActive(true);
				m_Roles[i].transform.localPosition = new Vector3(0.8f * (i - 1), 0f, 0f);
				m_Roles[i].transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			}
			PlayStandby();
		}

		private void PlayStandby()
		{
			foreach (TallenorRoleEntity role in m_Roles)
			{
				role.Animation.Play(CoverPageData.Instance.CA_CoverPage_Standby);
			}
		}

		/// <summary>
		/// CSStartItem selects only itself, so the other themes are deselected here.
		/// </summary>
		private void OnStartItemClick(CSStartItem item)
		{
			foreach (CSStartItem other in m_StartItems)
			{
				if (other != item)
				{
					other.SetSelect(false);
				}
			}
			CovershootRecordData.Instance.SelectCoverIndex = item.PhotoIndex;
			CovershootRecordData.Instance.SelectCoverLockState = item.NeedLockState;
			startSelectedSignal.Dispatch(item.PhotoIndex, item.NeedLockState);
			m_Coins = item.NeedLockState ? 4000 : 2000;
			StartCoroutine(Shoot());
		}

		/// <summary>
		/// Touch stays off until the photo lands in its frame (TakeShoot turns it back on).
		/// </summary>
		private IEnumerator Shoot()
		{
			TallenorMainController.Instance.TouchEnable = false;
			m_CameraControl.MoveIn(CameraIndex);
			yield return new WaitForSeconds(CameraMoveTime);
			CoverPageData data = CoverPageData.Instance;
			CCAnimationData[] poses = { data.CA_CoverPage_Role01_Pos01, data.CA_CoverPage_Role02_Pos01, data.CA_CoverPage_Role03_Pos01 };
			for (int i = 0; i < m_Roles.Length; i++)
			{
				m_Roles[i].Animation.Play(poses[i]);
			}
			yield return new WaitForSeconds(m_Roles[0].Animation.GetAnimatinClipLength(poses[0]));
			yield return StartCoroutine(m_PhotoView.TakeShoot());
			PlayStandby();
			m_ResultItem.SetSprite(m_PhotoView.Photo.sprite);
			m_ResultItem.onPhotoClick = OnResultItemClick;
		}

		private void OnResultItemClick(CSResultItem item)
		{
			m_EditorPopup.EnterEdit(m_PhotoView.Photo.gameObject);
			m_EditorPopup.ShowMeumPanel();
			StartCoroutine(GainReward(CovershootRecordData.Instance.GainFansNum(m_Roles)));
			CovershootRecordData.Instance.RecordTime();
		}

		/// <summary>
		/// The counters fly the fans and coins in once the editor's menu has shown them.
		/// </summary>
		private IEnumerator GainReward(int fans)
		{
			yield return new WaitForSeconds(MenuShowTime);
			Vector2[] xRanges = { new Vector2(-300f, 300f) };
			generateStarSignal.Dispatch(xRanges, 10, fans, true);
			generateStarSignal.Dispatch(xRanges, 10, m_Coins, false);
		}

		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			base.OnButtonClickWithButtonName(button, buttonName);
			if (buttonName == "sureButton")
			{
				OnBackButtonClick();
			}
		}

		protected override void OnBackButtonClick()
		{
			m_EditorPopup.CleanStickerControl();
			base.OnBackButtonClick();
		}
	}
}
