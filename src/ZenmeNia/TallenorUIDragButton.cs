using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// A button the player can also drag: it follows the pointer and slides back to where the drag
	/// began when the drag ends. Subclasses hook the drag through OnCCDragStart, OnCCDragMove and
	/// OnCCDragEnd; OnCCDragEnd(null) ends a drag from code.
	/// </summary>
	public class TallenorUIDragButton : TallenorUINormalButton, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private const float MoveBackTime = 0.2f;

		/// <summary>
		/// What the drag moves: the button itself.
		/// </summary>
		protected Transform m_DragTrans;

		protected bool m_InDrag;

		/// <summary>
		/// Where the drag began, in m_DragTrans's parent; the button slides back here.
		/// </summary>
		protected Vector3 m_StartLocalPos;

		private bool m_MovingBack;

		protected override void Awake()
		{
			base.Awake();
			m_DragTrans = transform;
		}

		/// <summary>
		/// No clicks while dragging: the click that ends a drag is not a tap.
		/// </summary>
		protected override bool IsTouchEnabled
		{
			get { return !m_InDrag && base.IsTouchEnabled; }
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (IsTouchEnabled)
			{
				OnCCDragStart(eventData);
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (m_InDrag)
			{
				OnCCDragMove(eventData);
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (m_InDrag)
			{
				OnCCDragEnd(eventData);
			}
		}

		protected virtual void OnCCDragStart(PointerEventData eventData)
		{
			// A button caught while sliding back starts from its place, not from midway.
			if (m_MovingBack)
			{
				LeanTween.cancel(m_DragTrans.gameObject);
				ArriveBack();
			}
			m_InDrag = true;
			m_StartLocalPos = m_DragTrans.localPosition;
		}

		protected virtual void OnCCDragMove(PointerEventData eventData)
		{
			m_DragTrans.position = CCTool.GetScreenToUIWorldPos(eventData.position);
		}

		protected virtual void OnCCDragEnd(PointerEventData eventData)
		{
			StopDrag(eventData);
		}

		protected virtual void StopDrag(PointerEventData eventData)
		{
			m_InDrag = false;
			OnButtonPress(false);
			MoveBack();
		}

		protected virtual void MoveBack()
		{
			if (m_DragTrans.localPosition == m_StartLocalPos)
			{
				ArriveBack();
				return;
			}
			m_MovingBack = true;
			LeanTween.moveLocal(m_DragTrans.gameObject, m_StartLocalPos, MoveBackTime).setOnComplete(ArriveBack);
		}

		private void ArriveBack()
		{
			m_MovingBack = false;
			m_DragTrans.localPosition = m_StartLocalPos;
			OnMoveBackFinish();
		}

		/// <summary>
		/// The button is back where the drag began.
		/// </summary>
		protected virtual void OnMoveBackFinish()
		{
		}
	}
}
