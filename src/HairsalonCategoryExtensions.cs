/*
 * Per-category settings for the item list: grid layout, prefab name and item count. Only HairColor
 * and HairDress have values; other categories get an empty prefab name, a count of zero and a grid
 * with no cell size set.
 */
using UnityEngine;
using ZenmeNia;

public static class HairsalonCategoryExtensions
{
	public static GridInfo GetGridInfo(this HairsalonCategory category)
	{
		GridInfo info = new GridInfo();
		info.padding = new RectOffset(0, 0, 10, 10);
		info.spacing = new Vector2(0, 20);

		switch (category) {
		case HairsalonCategory.HairColor:
			info.cellSize = new Vector2(86, 126);
			break;
		case HairsalonCategory.HairDress:
			info.cellSize = new Vector2(146, 160);
			break;
		}

		return info;
	}

	public static string GetPrefabsName(this HairsalonCategory category)
	{
		switch (category) {
		case HairsalonCategory.HairColor:
			return "hair_button_color";
		case HairsalonCategory.HairDress:
			return "hair_button_dress";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// The count sets how many buttons the list builds, indexed from 1.
	/// </summary>
	public static int GetCount(this HairsalonCategory category)
	{
        switch (category)
        {
            case HairsalonCategory.HairDress:
                return 8;
            case HairsalonCategory.HairColor:
                return 21;
            default:
                return 0;
        }
	}
}
