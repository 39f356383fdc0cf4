namespace Game
{
	/// <summary>
	/// The runway's tap targets: a heart brings fans, the others coins.
	/// </summary>
	public enum DanceButtonType
	{
		DanceButton_Heart,
		DanceButton_One,
		DanceButton_Double,
		DanceButton_Camera,
	}
}
