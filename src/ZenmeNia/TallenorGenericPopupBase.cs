using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A popup opened by the modality manager. It handles the buttons inside it, closes on its close
	/// button or the back key, and reports its key through TallenorPopupClosedSignal once closed.
	/// </summary>
	public class TallenorGenericPopupBase : GameView
	{
		private static readonly List<TallenorGenericPopupBase> s_Opened = new List<TallenorGenericPopupBase>();

		[SerializeField]
		protected string m_PopupKey;

		protected TallenorMainController m_MainController;

		[Inject]
		public TallenorUIButtonClickSignal buttonClickSignal { get; set; }

		[Inject]
		public TallenorPopupClosedSignal popupClosedSignal { get; set; }

		/// <summary>
		/// The popup opened last and not closed yet, which the back key goes to.
		/// </summary>
		public static TallenorGenericPopupBase Top
		{
			get
			{
				s_Opened.RemoveAll(p => p == null);
				return s_Opened.Count > 0 ? s_Opened[s_Opened.Count - 1] : null;
			}
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			m_MainController = TallenorMainController.Instance;
			s_Opened.Add(this);
		}

		protected override void OnUnRegister()
		{
			s_Opened.Remove(this);
			Clean();
			base.OnUnRegister();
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

		protected override void Start()
		{
			base.Start();
			Init();
			ShowPopup();
		}

		protected virtual void Init()
		{
		}

		protected virtual void ShowPopup()
		{
		}

		private void OnButtonClick(TallenorUINormalButton button)
		{
			if (button == null || !button.transform.IsChildOf(transform))
			{
				return;
			}
			if (button.ButtonID != TallenorUIButtonID.None)
			{
				OnButtonClickWithButtonId(button.ButtonID);
			}
			OnButtonClickWithButtonName(button.ButtonKey);
		}

		protected virtual void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
		{
			if (buttonID == TallenorUIButtonID.Popup_Close)
			{
				CloseBtnClick();
			}
		}

		protected virtual void OnButtonClickWithButtonName(string buttonName)
		{
		}

		internal bool HandleBackKey()
		{
			return OnBackButtonPress();
		}

		/// <summary>
		/// The back key closes the popup; true means the key was used.
		/// </summary>
		protected virtual bool OnBackButtonPress()
		{
			CloseBtnClick();
			return true;
		}

		protected virtual void CloseBtnClick()
		{
			ClosePopup();
		}

		protected virtual void ClosePopup()
		{
			s_Opened.Remove(this);
			AppModalView view = GetComponent<AppModalView>();
			if (view != null)
			{
				view.Close();
			}
			else
			{
				Destroy(gameObject);
			}
			popupClosedSignal.Dispatch(m_PopupKey);
		}

		protected virtual void Clean()
		{
		}
	}
}
