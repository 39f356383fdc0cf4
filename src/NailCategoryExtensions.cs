/*
 * Maps a NailCategory to the strings and numbers the nail screens need: resource paths, RV keys,
 * button prefabs, item counts, start indices and grid layouts. Most helpers join Get() with a
 * zero-padded index. Asc and Chr turn a 1-based texture index into a letter for shape model and
 * collider paths.
 */
using System;
using System.Text;
using UnityEngine;

public static class NailCategoryExtensions
{
	/// <summary>
	/// The category's word in resource paths and keys: its name in lower case, e.g. "shape".
	/// </summary>
	public static string Get(this NailCategory category)
	{
		return category.ToString().ToLower();
	}

	public static string GetCategorySpritePath(this NailCategory category, bool pSelect)
	{
		// pSelect true picks "_focus"; for example, Shape selected gives
		// "UI/nail_category/ico_shape_focus".
		return string.Format("UI/nail_category/ico_{0}{1}", category.Get(), (!pSelect) ? "_normal" : "_focus");
	}

	public static string GetItemSpritePath(this NailCategory category, int pIndex)
	{
		// {0} appears twice, as folder and file prefix, and D3 pads to three digits: Pattern 7
		// gives "UI/nail_item/pattern/pattern_007".
		return string.Format("UI/nail_item/{0}/{0}_{1:D3}", category.Get(), pIndex);
	}

	public static string GetItemToolPath(this NailCategory category, int pIndex)
	{
		return string.Format("UI/nail_item/{0}/{0}_brush_{1:D3}", category.Get(), pIndex);
	}

	public static string GetTexturePath(this NailCategory category, int pIndex)
	{
		return string.Format("nail/{0}/{0}_{1:D3}", category.Get(), pIndex);
	}

	public static string GetName(this NailCategory pType)
	{
		// ToLower covers the prefix too, so Polish gives "nailsalon_polish".
		return string.Format("NailSalon_{0}", pType.Get()).ToLower();
	}

	public static string GetItemButtonPrefabsName(this NailCategory category)
	{
		// Polish and Sticker share one prefab; any category not listed falls back to the generic
		// item button.
		switch (category)
		{
		case NailCategory.Shape:
			return "UI/button/NailShapeButton";
		case NailCategory.Polish:
		case NailCategory.Sticker:
			return "UI/button/NailPolishButton";
		case NailCategory.Pattern:
			return "UI/button/NailPatternButton";
		case NailCategory.Rhinestone:
			return "UI/button/NailRhinestoneButton";
		case NailCategory.Bracelets:
			return "UI/button/NailAccessoryButton";
		case NailCategory.Ring:
			return "UI/button/NailringButton";
		default:
			return "UI/button/NailItemButton";
		}
	}

	public static int GetCount(this NailCategory category)
	{
		// Shape has 6 items; every other category has 12.
		switch (category)
		{
		case NailCategory.Shape:
			return 6;
		case NailCategory.Pattern:
			return 12;
		default:
			return 12;
		}
	}

	public static int[] GetSortArray(this NailCategory category)
	{
		// Only Polish has a sort order; callers get null for every other category.
		if (category != NailCategory.Polish)
		{
			return null;
		}
		return new int[11]
		{
			2,
			3,
			4,
			5,
			6,
			7,
			8,
			9,
			10,
			11,
			12
		};
	}

	public static int GetStartIndex(this NailCategory category)
	{
		// Shape and Pattern items start at index 2, and all others start at 1.
		switch (category)
		{
		case NailCategory.Shape:
		case NailCategory.Pattern:
			return 2;
		default:
			return 1;
		}
	}

	public static string GetRVKey(this NailCategory category, int pIndex)
	{
		// Rhinestone 3 gives "nailsalon_rhinestone_003"; the same key names collider and fallback
		// objects in NailColliderControl and NailItemTag.
		return string.Format("{0}_{1}_{2:D3}", "nailsalon", category.Get(), pIndex);
	}

	public static GridInfo GetGridInfo(this NailCategory category)
	{
		GridInfo gridInfo = new GridInfo();
		// RectOffset is left, right, top, bottom; the 25/25 top and bottom padding stays for any
		// case that doesn't replace it.
		gridInfo.padding = new RectOffset(0, 0, 25, 25);
		switch (category)
		{
		case NailCategory.Ring:
			// Ring takes 32 on top instead of 25.
			gridInfo.padding = new RectOffset(0, 0, 32, 25);
			gridInfo.cellSize = new Vector2(150f, 60f);
			gridInfo.spacing = new Vector2(0f, 40f);
			break;
		case NailCategory.Bracelets:
			gridInfo.cellSize = new Vector2(150f, 90f);
			gridInfo.spacing = new Vector2(0f, 25f);
			break;
		case NailCategory.Polish:
		case NailCategory.Sticker:
			gridInfo.padding = new RectOffset(0, 0, 25, 25);
			gridInfo.cellSize = new Vector2(150f, 150f);
			gridInfo.spacing = new Vector2(0f, 15f);
			break;
		case NailCategory.Pattern:
		case NailCategory.Rhinestone:
			gridInfo.cellSize = new Vector2(150f, 150f);
			gridInfo.spacing = new Vector2(0f, 18f);
			break;
		case NailCategory.Shape:
			// Shape alone has left padding, 35, and a narrow 79x148 cell.
			gridInfo.padding = new RectOffset(35, 0, 25, 25);
			gridInfo.cellSize = new Vector2(79f, 148f);
			gridInfo.spacing = new Vector2(0f, 15f);
			break;
		default:
			gridInfo.cellSize = new Vector2(150f, 150f);
			gridInfo.spacing = new Vector2(0f, 60f);
			break;
		}
		return gridInfo;
	}

	public static string GetModelPath(this NailCategory category, int finger_index, int texture_index)
	{
		switch (category)
		{
		case NailCategory.Shape:
			// texture_index 1 maps to "a" and 2 to "b", so texture 2 on finger 3 gives
			// "nail/shape/nail_b_03".
			string arg = Chr(Asc("a") + (texture_index - 1));
			return string.Format("nail/shape/nail_{0}_{1:D2}", arg, finger_index);
		case NailCategory.Ring:
			return string.Format("nail/ring/models/ring_{0:D3}", texture_index);
		case NailCategory.Bracelets:
			return string.Format("nail/bracelets/models/nail_bracelet_{0:D3}", texture_index);
		default:
			// Categories without a 3D model, such as Polish, get null.
			return null;
		}
	}

	public static string GetColliderPath(this NailCategory category, int finger_index, int texture_index)
	{
		// The category is not used; every call builds the shape-letter path with a fixed "_01"
		// suffix.
		string arg = Chr(Asc("a") + (texture_index - 1));
		return string.Format("nail/collider/nail_{0}_{1:D2}_01", arg, finger_index);
	}

	public static int Asc(string character)
	{
		// Accepts exactly one character and returns its ASCII byte, so "a" gives 97; any other
		// length throws.
		if (character.Length == 1)
		{
			ASCIIEncoding encoding = new ASCIIEncoding();
			return encoding.GetBytes(character)[0];
		}
		throw new Exception("Character is not valid.");
	}

	public static string Chr(int asciiCode)
	{
		// Accepts 0 to 255 and returns that byte decoded as a one-character ASCII string; any
		// other value throws.
		if (asciiCode >= 0 && asciiCode <= 255)
		{
			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] bytes = new byte[1]
			{
				(byte)asciiCode
			};
			return encoding.GetString(bytes);
		}
		throw new Exception("ASCII Code is not valid.");
	}
}
