/*
 * Fills the contest result popup's title and body with localized win or try-again text, chosen by
 * the injected CharacterResultRank, before base initialisation runs.
 */
namespace Game
{
	using TabTale;
	using ZenmeNia;
	using UnityEngine.UI;
	
	/// <summary>
	/// Game contest result popup.
	/// </summary>
	public class GameContestResultPopup : TallenorGenericPopupBase
	{
		[UnityEngine.SerializeField]
		private Text m_TitleText;

		[UnityEngine.SerializeField]
		private Text m_ContentText;

		[Inject]
		public GameContestData ContestData{ get; set;}

		protected override void Init()
		{
			if(ContestData.CharacterResultRank == 1)
			{
				m_TitleText.text = GameLocalization.Get("txt_win");
				m_ContentText.text = GameLocalization.Get("txt_contest_popup");

			}else{
				m_TitleText.text = GameLocalization.Get("txt_tryagain");
				m_ContentText.text = GameLocalization.Get("txt_contest_failed");

			}
			
			// The text is set first, so it is already in place when the base class initialises.
			base.Init();
		}
	}
}
