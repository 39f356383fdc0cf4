using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A swatch in the makeup item list. Dragged out of the list it paints with its tip
	/// (m_PaintTrans): it tells when it starts painting and, once let go, when it stops.
	/// </summary>
	public class TallenorMakeupItemButton : TallenorScrollDragButton
	{
		[SerializeField]
		protected Transform m_PaintTrans;

		[SerializeField]
		private Image m_Icon;

		[SerializeField]
		private Image m_BrushIcon;

		protected TallenorMakeupItemData m_MakeupItemData;

		private bool m_Painting;

		[Inject]
		public TallenorMakeupPaintSignal makeupPaintSignal { get; set; }

		[Inject]
		public TallenorMakeupItemBtnStartDragSignal itemBtnStartDragSignal { get; set; }

		[Inject]
		public TallenorMakeupPaintEndSignal paintEndSignal { get; set; }

		public TallenorMakeupItemData MakeupItemData
		{
			get { return m_MakeupItemData; }
		}

		/// <summary>
		/// The button is named after its swatch icon, which no other item shares.
		/// </summary>
		public static TallenorMakeupItemButton Create(string prefabPath, TallenorMakeupItemData data, Transform parent)
		{
			TallenorMakeupItemButton btn = TallenorLoad.Instantiate(prefabPath, parent, TallenorLoad.TransStayOption.Non).GetComponent<TallenorMakeupItemButton>();
			btn.m_MakeupItemData = data;
			btn.name = Path.GetFileName(data.m_IconPaths[0]);
			btn.Init();
			return btn;
		}

		protected virtual void Init()
		{
			TallenorSprite.SetSprite(m_Icon, m_MakeupItemData.m_IconPaths[0]);
			m_BrushIcon.gameObject.SetActive(m_MakeupItemData.m_IconPaths.Length > 1);
			if (m_MakeupItemData.m_IconPaths.Length > 1)
			{
				TallenorSprite.SetSprite(m_BrushIcon, m_MakeupItemData.m_IconPaths[1]);
			}
		}

		protected override void OnStartDarg()
		{
			base.OnStartDarg();
			m_Painting = true;
			itemBtnStartDragSignal.Dispatch(this);
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			base.OnCCDragEnd(eventData);
			if (m_Painting)
			{
				m_Painting = false;
				paintEndSignal.Dispatch(m_MakeupItemData.Category);
			}
		}
	}
}
