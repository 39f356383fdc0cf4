/// <summary>
/// Where a guide circle's arrow points from.
/// </summary>
public enum GuideArrowType
{
	Up,
}
