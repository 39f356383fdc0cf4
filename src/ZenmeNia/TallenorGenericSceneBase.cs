using Game;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The manager of a scene: it handles the clicks of the scene's buttons, those outside popups, by
	/// id and by name, and the back key while no popup is open.
	/// </summary>
	public class TallenorGenericSceneBase : GameView
	{
		/// <summary>
		/// The scene manager of the scene shown now.
		/// </summary>
		public static TallenorGenericSceneBase Current { get; private set; }

		[Inject]
		public TallenorUIButtonClickSignal buttonClickSignal { get; set; }

		protected override void OnRegister()
		{
			base.OnRegister();
			Current = this;
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			buttonClickSignal.AddListener(OnButtonClick);
		}

		protected override void RemoveListeners()
		{
			buttonClickSignal.RemoveListener(OnButtonClick);
			base.RemoveListeners();
		}

		private void OnButtonClick(TallenorUINormalButton button)
		{
			if (button == null || button.GetComponentInParent<TallenorGenericPopupBase>() != null)
			{
				return;
			}
			if (button.ButtonID != TallenorUIButtonID.None)
			{
				OnButtonClickWithButtonId(button, button.ButtonID);
			}
			OnButtonClickWithButtonName(button, button.ButtonKey);
		}

		protected virtual void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID buttonID)
		{
		}

		protected virtual void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
		}

		internal void LoadingFinished()
		{
			OnLoadingFinished();
		}

		/// <summary>
		/// Called once the loading transition has uncovered the scene.
		/// </summary>
		protected virtual void OnLoadingFinished()
		{
		}

		internal bool HandleBackKey()
		{
			return OnBackButtonPress();
		}

		/// <summary>
		/// The back key does what the scene's back button does; true means the key was used.
		/// </summary>
		protected virtual bool OnBackButtonPress()
		{
			OnBackButtonClick();
			return true;
		}

		protected virtual void OnBackButtonClick()
		{
		}
	}
}
