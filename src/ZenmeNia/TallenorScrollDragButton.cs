using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// A button in the grid of a TallenorScrollControl. A tap clicks it. The first move of a drag
	/// decides the rest: along the list's own direction it scrolls the list, along m_DefaultDragType
	/// the button leaves the list for the scroll's drag root, follows the pointer (OnStartDarg
	/// first) and slides back into its slot when the drag ends.
	/// </summary>
	public class TallenorScrollDragButton : TallenorUIDragButton
	{
		/// <summary>
		/// Off: every drag scrolls the list.
		/// </summary>
		[SerializeField]
		protected bool m_EnableMove = true;

		/// <summary>
		/// Off: a button dragged out of the list stays where it left it.
		/// </summary>
		[SerializeField]
		protected bool m_EnableSetPos = true;

		[SerializeField]
		protected DragMoveType m_DefaultDragType = DragMoveType.Horizontal;

		protected TallenorScrollControl m_ScrollView;

		protected int startSiblingIndex;

		private Transform m_StartParent;

		public DragMoveType CurMoveType { get; protected set; }

		protected Vector2 DragStartPos { get; private set; }

		protected override void Start()
		{
			base.Start();
			m_ScrollView = GetComponentInParent<TallenorScrollControl>();
		}

		/// <summary>
		/// Horizontal when the pointer went further across than up or down.
		/// </summary>
		protected DragMoveType GetMoveType(Vector2 start, Vector2 current)
		{
			Vector2 move = current - start;
			return Mathf.Abs(move.x) > Mathf.Abs(move.y) ? DragMoveType.Horizontal : DragMoveType.Vertical;
		}

		protected override void OnCCDragStart(PointerEventData eventData)
		{
			base.OnCCDragStart(eventData);
			CurMoveType = DragMoveType.None;
			DragStartPos = eventData.pressPosition;
			m_StartParent = m_DragTrans.parent;
			startSiblingIndex = m_DragTrans.GetSiblingIndex();
		}

		protected override void OnCCDragMove(PointerEventData eventData)
		{
			if (CurMoveType == DragMoveType.None)
			{
				CurMoveType = m_EnableMove ? GetMoveType(DragStartPos, eventData.position) : m_ScrollView.DragType;
				if (CurMoveType == m_DefaultDragType)
				{
					m_DragTrans.SetParent(m_ScrollView.DragRootObj.transform);
					OnStartDarg();
				}
				else
				{
					OnButtonPress(false);
					m_ScrollView.OnDragStart(eventData);
				}
			}
			else if (CurMoveType == m_DefaultDragType)
			{
				if (m_EnableSetPos)
				{
					base.OnCCDragMove(eventData);
				}
			}
			else
			{
				m_ScrollView.OnDrag(eventData);
			}
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			if (CurMoveType != DragMoveType.None && CurMoveType != m_DefaultDragType)
			{
				m_ScrollView.OnDragEnd(eventData);
			}
			base.OnCCDragEnd(eventData);
		}

		/// <summary>
		/// The button goes back into its slot first, then slides there.
		/// </summary>
		protected override void MoveBack()
		{
			m_DragTrans.SetParent(m_StartParent);
			m_DragTrans.SetSiblingIndex(startSiblingIndex);
			base.MoveBack();
		}

		/// <summary>
		/// The button has left the list and follows the pointer from the next move.
		/// </summary>
		protected virtual void OnStartDarg()
		{
		}
	}
}
