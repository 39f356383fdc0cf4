/// <summary>
/// The area of the face that a face collider covers, for the clear tool.
/// </summary>
public enum MakeupClearTag
{
	Cheek,
	Eye,
	Mouth,
	face,
}
