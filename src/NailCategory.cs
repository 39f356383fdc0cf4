/// <summary>
/// The kinds of nail decoration, in the order of the nail panel's tabs.
/// </summary>
public enum NailCategory
{
	Shape,
	Polish,
	Sticker,
	Pattern,
	Rhinestone,
	Ring,
	Bracelets,
}
