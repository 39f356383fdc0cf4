namespace Game
{
	/// <summary>
	/// The salons whose visit counts toward a show's fashion score.
	/// </summary>
	public enum SceneStatusType
	{
		SPA,
		Nail,
		Hair,
		Makeup,
		Dressup,
	}
}
