namespace ZenmeNia
{
	/// <summary>
	/// What opened the mini store.
	/// </summary>
	public enum TallenorMiniStoreOpenType
	{
		ItemClickMiniStore,
	}
}
