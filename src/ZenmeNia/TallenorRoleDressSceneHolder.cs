using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The items that one dress-up scene offers a role.
	/// </summary>
	public class TallenorRoleDressSceneHolder
	{
		public string id;
		public List<TallenorRoleDressItemHolder> itemHolders = new List<TallenorRoleDressItemHolder>();
	}
}
