using System.Collections.Generic;
using TabTale;

namespace ZenmeNia
{
	/// <summary>
	/// The ids of the bought items of one kind; each kind saves under its own state name.
	/// </summary>
	[System.Serializable]
	public abstract class TallenorLockableStateData : IStateData
	{
		public List<string> purchasedItems = new List<string>();

		public abstract string GetStateName();

		public abstract TallenorLockableStateData Create();

		public string ToLogString()
		{
			return "purchasedItems:" + purchasedItems.Count;
		}

		public IStateData Clone()
		{
			TallenorLockableStateData data = Create();
			data.purchasedItems = new List<string>(purchasedItems);
			return data;
		}
	}
}
