namespace ZenmeNia
{
	/// <summary>
	/// The saved record of which lockable items are bought.
	/// </summary>
	public interface ITallenorLockStateModel
	{
		bool IsPurchased(string itemId);

		void PurchaseItem(string itemId);
	}
}
