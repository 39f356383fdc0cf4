namespace ZenmeNia
{
	/// <summary>
	/// The way a drag goes, decided from its first move: None until then.
	/// </summary>
	public enum DragMoveType
	{
		None,
		Horizontal,
		Vertical,
	}
}
