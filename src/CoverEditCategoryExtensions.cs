using UnityEngine;

public static class CoverEditCategoryExtensions
{
	public static GridInfo GetGridInfo(this CoverEditCategory category)
	{
		GridInfo info = new GridInfo();
		info.padding = new RectOffset(0, 0, 10, 10);
		info.spacing = new Vector2(10, 10);
		info.cellSize = category == CoverEditCategory.Sticker ? new Vector2(100, 100) : new Vector2(140, 180);
		return info;
	}

	/// <summary>
	/// Items are numbered from 1 to this count.
	/// </summary>
	public static int GetCounts(this CoverEditCategory category)
	{
		switch (category)
		{
		case CoverEditCategory.Cover:
			return 6;
		case CoverEditCategory.Dec:
			return 6;
		case CoverEditCategory.Sticker:
			return 8;
		default:
			return 0;
		}
	}

	/// <summary>
	/// The item's id for its lock and purchase.
	/// </summary>
	public static string GetItemRvName(this CoverEditCategory category, int index)
	{
		return string.Format("Covershoot_{0}_{1:D2}", category, index);
	}

	/// <summary>
	/// The picture that goes on the photo.
	/// </summary>
	public static string GetItemPicPath(this CoverEditCategory category, int index)
	{
		return string.Format("coverShoot/{0}/{0}_{1:D2}", category.ToString().ToLower(), index);
	}

	/// <summary>
	/// The item's icon in the list.
	/// </summary>
	public static string GetItemSpritePath(this CoverEditCategory category, int index)
	{
		return string.Format("UI/coverShoot/{0}/icon_{0}_{1:D2}", category.ToString().ToLower(), index);
	}

	public static string GetItemPrefabsName(this CoverEditCategory category)
	{
		return category == CoverEditCategory.Sticker ? "UI/button/PhotoStickerItemButton" : "UI/button/PhotoItemButton";
	}

	/// <summary>
	/// Sticker icons keep their sprite's size; cover and decoration icons fill their cell.
	/// </summary>
	public static bool needNativeSize(this CoverEditCategory category)
	{
		return category == CoverEditCategory.Sticker;
	}
}
