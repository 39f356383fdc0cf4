namespace ZenmeNia
{
	/// <summary>
	/// Which texture of the role a makeup category paints on.
	/// </summary>
	public enum TallenorMakeupPaintLayer
	{
		Head,
		Head_Layer1,
		Head_Layer2,
		EyeBrow,
		Eye,
		EyeLash
	}
}
