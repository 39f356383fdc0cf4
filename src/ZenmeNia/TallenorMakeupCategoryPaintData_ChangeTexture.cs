namespace ZenmeNia
{
	/// <summary>
	/// The category is put on whole: the item's texture takes the place of the part's texture.
	/// </summary>
	public class TallenorMakeupCategoryPaintData_ChangeTexture : TallenorMakeupCategoryPaintData
	{
	}
}
