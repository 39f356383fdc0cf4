namespace ZenmeNia
{
	/// <summary>
	/// How a makeup category is put on the face.
	/// </summary>
	public abstract class TallenorMakeupCategoryPaintData
	{
	}
}
