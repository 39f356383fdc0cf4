namespace Game
{
	/// <summary>
	/// The store's products; each is bought through billing under its own name.
	/// </summary>
	public enum TallenorStoreID
	{
		AllItems,
		FullVersion,
		NoAds,
		Contest,
		Spa,
		HairSalon,
		Eclaire,
		RMoney,
	}
}
