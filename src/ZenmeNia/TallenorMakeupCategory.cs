namespace ZenmeNia
{
	/// <summary>
	/// The kinds of makeup; each is a tab of the makeup panel.
	/// </summary>
	public enum TallenorMakeupCategory
	{
		Cheek,
		Eyebrow,
		Eyecolor,
		Eyelash,
		Eyeline,
		Eyeshadow,
		Lipgloss,
		Lipstick,
		Painting,
	}
}
