using UnityEngine;

/// <summary>
/// The layout of an item grid: padding, cell size and spacing, applied with GridLayoutGroup.SetInfo.
/// </summary>
public class GridInfo
{
	public RectOffset padding = new RectOffset();
	public Vector2 cellSize;
	public Vector2 spacing;
}
