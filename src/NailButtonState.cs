/// <summary>
/// What the finger/hand button shows. Hand comes first: the button starts on it, so its first
/// SetState(Finger) shows the finger.
/// </summary>
public enum NailButtonState
{
	Hand,
	Finger,
}
