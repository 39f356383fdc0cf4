using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The map: a house enters its scene unless that scene is locked. Each entry asks for the age (or
	/// signs in), then goes on with the first-time flow by its guide step: the guide lifts a dress-up
	/// house (0), then the contest's (1); at 2 the daily bonus opens, and its close at 3 ends the flow.
	/// Once the flow is over, an entry opens the daily bonus while a gift is available.
	/// </summary>
	public class GameMapSceneManage : TallenorGenericSceneBase
	{
		private const string DailyBounsPopup = "DailyBounsPopup";

		[SerializeField]
		private GuideManager m_Guide;
		[SerializeField]
		private GameObject m_DressupHouse;
		[SerializeField]
		private GameObject m_ContestHouse;

		[Inject]
		public GameGlobalData GlobalData { get; set; }

		[Inject]
		public TallenorPopupClosedSignal popupClosedSignal { get; set; }

		protected override void AddListeners()
		{
			base.AddListeners();
			popupClosedSignal.AddListener(OnPopupClosed);
		}

		protected override void RemoveListeners()
		{
			popupClosedSignal.RemoveListener(OnPopupClosed);
			base.RemoveListeners();
		}

		protected override void OnLoadingFinished()
		{
			base.OnLoadingFinished();
			TallenorGcGpgsService.Instance.ShowAgeGatePopup();
			int step = GuideData.Instance.CurGuide;
			if (step < 2)
			{
				m_Guide.SetGuideEnable(true);
				m_Guide.ShowGuide(step == 0 ? m_DressupHouse : m_ContestHouse);
			}
			else if (step == 2 || GuideData.Instance.GuideOver && DailyBounsData.Instance.DailyGiftAvailable)
			{
				TallenorMainController.ShowPopup(DailyBounsPopup, IModalMaskType.NonMasked);
			}
		}

		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			base.OnButtonClickWithButtonName(button, buttonName);
			MapHouseButton house = button as MapHouseButton;
			if (house == null || GlobalData.IsSceneLock(house.sceneId))
			{
				return;
			}
			m_Guide.HideGuide();
			if (GuideData.Instance.CurGuide == 0 && house.gameObject == m_DressupHouse)
			{
				GuideData.Instance.CurGuide = 1;
			}
			TallenorMainController.EnterScene(house.sceneId);
		}

		/// <summary>
		/// Step 3 is the daily bonus picked in the first-time flow; the popup closes by itself.
		/// </summary>
		private void OnPopupClosed(string popupKey)
		{
			if (GuideData.Instance.CurGuide == 3)
			{
				GuideData.Instance.CurGuide = 4;
			}
		}
	}
}
