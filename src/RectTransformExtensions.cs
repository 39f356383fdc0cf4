using UnityEngine;

public static class RectTransformExtensions
{
	/// <summary>
	/// Changes only the height; the width stays as is.
	/// </summary>
	public static void SetHeight(this RectTransform rect, float height)
	{
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
	}

	/// <summary>
	/// Changes only the width; the height stays as is.
	/// </summary>
	public static void SetWidth(this RectTransform rect, float width)
	{
		rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
	}

	public static Vector2 GetSize(this RectTransform rect)
	{
		return rect.sizeDelta;
	}

	public static void SetSize(this RectTransform rect, Vector2 size)
	{
		rect.sizeDelta = size;
	}

	public static float GetHeight(this RectTransform rect)
	{
		return rect.sizeDelta.y;
	}
}
