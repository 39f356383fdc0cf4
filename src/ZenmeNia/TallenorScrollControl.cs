using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A scroll list: the ScrollRect, the grid that holds the list's buttons (the ScrollRect's
	/// content), the direction the list scrolls in and the object that buttons dragged out of the
	/// list are put under. TallenorScrollDragButtons hand it the drags that scroll the list.
	/// </summary>
	public class TallenorScrollControl : MonoBehaviour
	{
		[SerializeField]
		private ScrollRect m_ScrollRect;

		[SerializeField]
		private GridLayoutGroup m_GridGroup;

		[SerializeField]
		private GameObject m_DragRootObj;

		[SerializeField]
		private DragMoveType m_DragType = DragMoveType.Vertical;

		public ScrollRect ScrollRect
		{
			get { return m_ScrollRect; }
		}

		public GridLayoutGroup GridGroup
		{
			get { return m_GridGroup; }
		}

		public GameObject DragRootObj
		{
			get { return m_DragRootObj; }
		}

		public DragMoveType DragType
		{
			get { return m_DragType; }
		}

		/// <summary>
		/// Destroys the grid's buttons.
		/// </summary>
		public void Clear()
		{
			foreach (Transform child in m_GridGroup.transform)
			{
				Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Sizes the grid along the scroll direction to hold its active buttons (as many to a line
		/// as fit across), and brings its start back into view.
		/// </summary>
		public void InitSize()
		{
			RectTransform grid = m_GridGroup.GetComponent<RectTransform>();
			int along = m_DragType == DragMoveType.Horizontal ? 0 : 1;
			int across = 1 - along;
			RectOffset padding = m_GridGroup.padding;
			Vector2 pad = new Vector2(padding.left + padding.right, padding.top + padding.bottom);
			Vector2 step = m_GridGroup.cellSize + m_GridGroup.spacing;
			Vector2 size = grid.sizeDelta;
			Vector2 free = size - pad + m_GridGroup.spacing;
			int perLine = Mathf.Max(1, Mathf.FloorToInt(free[across] / step[across]));
			int count = 0;
			foreach (Transform child in grid)
			{
				if (child.gameObject.activeSelf)
				{
					count++;
				}
			}
			int lines = (count + perLine - 1) / perLine;
			size[along] = pad[along] + lines * step[along] - (lines > 0 ? m_GridGroup.spacing[along] : 0f);
			grid.sizeDelta = size;

			LeanTween.cancel(grid.gameObject);
			Vector3 position = grid.localPosition;
			position[along] = 0f;
			grid.localPosition = position;
		}

		public void SetGridEnable(bool enable)
		{
			m_GridGroup.enabled = enable;
		}

		public void OnDragStart(PointerEventData eventData)
		{
			m_ScrollRect.OnBeginDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			m_ScrollRect.OnDrag(eventData);
		}

		public void OnDragEnd(PointerEventData eventData)
		{
			m_ScrollRect.OnEndDrag(eventData);
		}
	}
}
