namespace ZenmeNia
{
	/// <summary>
	/// The body part that a dress item covers, so items on one part can be hidden together.
	/// </summary>
	public enum TallenorDressCoverLayer
	{
		None,
		Top_Gloves,
		Head_Glasses,
	}
}
