namespace ZenmeNia
{
	/// <summary>
	/// How the player came to a scene, for the analytics of the scene entered next.
	/// </summary>
	public enum SceneEntryFrom
	{
		From_Done_Click,
	}
}
