/// <summary>
/// Which photo of the cover shoot a photo view or result button holds.
/// </summary>
public enum CoverPhotoID
{
	Photo01,
	Photo02,
	Photo03,
}
