namespace ZenmeNia
{
	/// <summary>
	/// Something a reward video unlocks: the key the video is asked under, and where its result goes.
	/// </summary>
	public interface ITallenorRVItem
	{
		string RVKey { get; }

		void OnRVResult(bool success);
	}
}
