namespace Game
{
	/// <summary>
	/// SelectCharacter while the line-up waits for a pick; Normal once a character is being made
	/// over.
	/// </summary>
	public enum GenericSceneStatus
	{
		SelectCharacter,
		Normal,
	}
}
