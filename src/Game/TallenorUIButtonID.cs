namespace Game
{
	/// <summary>
	/// What a button does, for the scenes and popups that handle buttons by id rather than by name.
	/// </summary>
	public enum TallenorUIButtonID
	{
		None,
		Common_Back,
		Common_Return,
		Common_Complete,
		Dress_Romdom,
		Popup_Save,
		Popup_Close,
	}
}
