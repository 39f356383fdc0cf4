using System;

public static class SpaCategoryExtensions
{
	public static string GetSpriteName_Normal(this SpaCategory category)
	{
		return string.Format("UI/spa_category/ico_{0}_normal", category.ToString().ToLower());
	}

	/// <summary>
	/// The step after this one in the column; None after the last step and for steps not in it.
	/// </summary>
	public static SpaCategory GetNext(this SpaCategory category)
	{
		SpaCategory[] list = SpaData.GetCategory();
		int index = Array.IndexOf(list, category);
		if (index < 0 || index + 1 >= list.Length)
		{
			return SpaCategory.None;
		}
		return list[index + 1];
	}

	/// <summary>
	/// Each step paints and clears its own layer of the face canvases.
	/// </summary>
	public static int GetPaintLayer(this SpaCategory category)
	{
		return (int)category;
	}

	/// <summary>
	/// The texture that covers the face on this step's layer until the step is done; only the steps
	/// that clear something from the whole face have one.
	/// </summary>
	public static string GetMaskName(this SpaCategory category)
	{
		switch (category)
		{
		case SpaCategory.Cleanser:
		case SpaCategory.Mask:
		case SpaCategory.Nosestrip:
		case SpaCategory.Steam:
		case SpaCategory.Pouch:
		case SpaCategory.Concealer:
			return string.Format("Spa/spa_{0}", category.ToString().ToLower());
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The tool tray of a step of the column; none for None and PimpleSwab, whose tool is in the
	/// Pimple tray.
	/// </summary>
	public static string GetPlantName(this SpaCategory category)
	{
		if (Array.IndexOf(SpaData.GetCategory(), category) < 0)
		{
			return string.Empty;
		}
		return string.Format("spa_plant_{0}", category.ToString().ToLower());
	}
}
