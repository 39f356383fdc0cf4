namespace ZenmeNia
{
	/// <summary>
	/// Chooses the clip a character plays next while it idles in a scene.
	/// </summary>
	public interface ISceneAnimationData
	{
		CCAnimationData GetNextAnimData();
	}
}
