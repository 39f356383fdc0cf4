using Game;

namespace ZenmeNia
{
	/// <summary>
	/// One lockable item: its id, its gold price, how it is unlocked and the store product that
	/// unlocks it.
	/// </summary>
	public class TallenorLockableItemData
	{
		public string itemId;
		public TallenorStoreID storeProductId;
		public int price;
		public TallenorLockType lockType;
	}
}
