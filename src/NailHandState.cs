/// <summary>
/// How the hand is shown: Normal for one nail up close, Open for the whole open hand.
/// </summary>
public enum NailHandState
{
	Normal,
	Open,
}
