namespace ZenmeNia
{
	/// <summary>
	/// The items of one scene's shop. (Only the member the cover-shoot record reads; the role system
	/// is issue 4's.)
	/// </summary>
	public class TallenorRoleDressSceneHolder
	{
		public string id;
	}
}
