using System;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// A category tab of the image editor; selecting it hands the tab to OnSelect.
/// </summary>
public class ImageEditorCategoryButton : CategoryButtonBase
{
	[SerializeField]
	private CoverEditCategory m_Category;

	public Action<ImageEditorCategoryButton> OnSelect = delegate(ImageEditorCategoryButton t) {};

	public CoverEditCategory Category
	{
		get { return m_Category; }
	}

	protected override void SelectAction()
	{
		base.SelectAction();
		OnSelect(this);
	}
}
