namespace Game
{
	/// <summary>
	/// What an event card does now: it can be played, asks for the store, asks for a video, or
	/// waits for its day.
	/// </summary>
	public enum EventItemStatus
	{
		Unlock,
		Lock,
		TimeLock,
		RV,
	}
}
