using System;
using TabTale;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The contest's "get ready" popup: a salon button (named after its scene) goes to the salon,
	/// which leads back to the contest; Ready starts the show.
	/// </summary>
	public class GameContestChooseScenePopup : TallenorGenericPopupBase
	{
		public static event Action ClickReadyButton;

		[Inject]
		public GameGlobalData GlobalData { get; set; }

		protected override void OnButtonClickWithButtonName(string buttonName)
		{
			TallenorSceneID sceneID = GlobalData.GetSceneIDWithSceneName(buttonName);
			if (buttonName == "Ready")
			{
				ClosePopup();
				if (ClickReadyButton != null)
				{
					ClickReadyButton();
				}
			}
			else if (sceneID != TallenorSceneID.None)
			{
				GlobalData.BackToSceneID = TallenorSceneID.Contest;
				ClosePopup();
				TallenorMainController.EnterScene(sceneID);
			}
		}
	}
}
