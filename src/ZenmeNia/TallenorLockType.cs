namespace ZenmeNia
{
	/// <summary>
	/// What unlocks an item: nothing (it is bought with gold), a reward video, or a store purchase.
	/// </summary>
	public enum TallenorLockType
	{
		Non,
		RV,
		IAP,
	}
}
