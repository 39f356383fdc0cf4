// Stand-in for UnityEngine's UI grouping and layout parts: CanvasGroup, RectOffset, GridLayoutGroup and ScrollRect keep their settings; nothing is laid out; a ScrollRect's drags move its content.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}
}

namespace UnityEngine.UI
{
	public class GridLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public Vector2 normalizedPosition;

		public virtual void OnBeginDrag(PointerEventData eventData) { }

		// While active and enabled, the content moves with the pointer along the axes that scroll (no bounds).
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || content == null) return;
			content.anchoredPosition += new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
