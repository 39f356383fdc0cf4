using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// A dress category. A role always wears an item of a main category; the others may be taken
	/// off.
	/// </summary>
	public class TallenorDressCategoryHolder : TallenorDressHolder
	{
		public bool isMain;
		public List<TallenorDressItemHolder> itemHolders = new List<TallenorDressItemHolder>();
	}
}
