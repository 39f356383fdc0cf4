namespace Game
{
	/// <summary>
	/// How a contest event is unlocked: free, by a reward video, or once a day.
	/// </summary>
	public enum EventStatusType
	{
		Free,
		RVLock,
		TimeLock,
	}
}
