using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Asks for the camera to go back to the line-up, so a character can be chosen again.
	/// </summary>
	public class NeedCameraSignal : Signal
	{
	}
}
