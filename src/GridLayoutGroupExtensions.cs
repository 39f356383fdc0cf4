/*
 * Copies a GridInfo's padding, cell size and spacing onto a grid layout in one call.
 */
using UnityEngine.UI;

public static class GridLayoutGroupExtensions
{
	public static void SetInfo(this GridLayoutGroup grid, GridInfo info)
	{
		grid.padding = info.padding;
		grid.cellSize = info.cellSize;
		grid.spacing = info.spacing;
	}
}
