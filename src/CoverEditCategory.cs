/// <summary>
/// The image editor's item lists: the cover, the decoration and the stickers.
/// </summary>
public enum CoverEditCategory
{
	Cover,
	Dec,
	Sticker,
}
