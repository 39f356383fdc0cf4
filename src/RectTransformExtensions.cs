using UnityEngine;

public static class RectTransformExtensions
{
	/// <summary>
	/// Changes only the width; the height stays as is.
	/// </summary>
	public static void SetWidth(this RectTransform rect, float width)
	{
		rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
	}
}
