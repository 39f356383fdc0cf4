using TabTale;

namespace ZenmeNia
{
	/// <summary>
	/// Keeps which items are bought, saved at each purchase.
	/// </summary>
	public class TallenorLockableStateModel<T> : StateModel<T>, ITallenorLockStateModel where T : TallenorLockableStateData, new()
	{
		public bool IsPurchased(string itemId)
		{
			return _data.purchasedItems.Contains(itemId);
		}

		public void PurchaseItem(string itemId)
		{
			if (!IsPurchased(itemId))
			{
				_data.purchasedItems.Add(itemId);
				Save();
			}
		}
	}
}
