using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// A role's wardrobe. (Only the members the cover-shoot record calls, holding nothing; the role
	/// system is issue 4's.)
	/// </summary>
	public class TallenorRoleDressHolder
	{
		public List<TallenorRoleDressSceneHolder> GetSceneHoldersContainItem(string itemId)
		{
			return new List<TallenorRoleDressSceneHolder>();
		}
	}
}
