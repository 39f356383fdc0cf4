using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A button that reports its clicks to the scene and popups through TallenorUIButtonClickSignal.
	/// It ignores touches while the game's touch is off.
	/// </summary>
	public class TallenorUINormalButton : GameView, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[SerializeField]
		private TallenorUIButtonID m_ButtonID;

		private bool m_IsPressed;

		[Inject]
		public TallenorUIButtonClickSignal buttonClickSignal { get; set; }

		public TallenorUIButtonID ButtonID
		{
			get { return m_ButtonID; }
		}

		/// <summary>
		/// The name that scenes and popups use to tell buttons apart.
		/// </summary>
		public string ButtonKey
		{
			get { return gameObject.name; }
		}

		public Image MainImage
		{
			get { return GetComponent<Image>(); }
		}

		protected virtual bool IsTouchEnabled
		{
			get { return enabled && (TallenorMainController.Instance == null || TallenorMainController.Instance.TouchEnable); }
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (IsTouchEnabled)
			{
				m_IsPressed = true;
				OnButtonPress(true);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (m_IsPressed)
			{
				m_IsPressed = false;
				OnButtonPress(false);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (IsTouchEnabled)
			{
				OnClick();
			}
		}

		protected virtual void OnButtonPress(bool press)
		{
		}

		protected virtual void OnClick()
		{
			buttonClickSignal.Dispatch(this);
		}
	}
}
