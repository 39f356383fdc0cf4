namespace ZenmeNia
{
	/// <summary>
	/// The scenes that can be entered; each loads the scene of the same name.
	/// </summary>
	public enum TallenorSceneID
	{
		None,
		Map,
		Contest,
		MakeupEyes,
		MakeupFace,
		Hairsalon,
		DressupClubCraze,
		DressupEclaires,
		DressupPopShop,
		DressupRMoney,
		DressupSunSports,
		CoverShoot,
	}
}
