using strange.extensions.signal.impl;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// Sent when the camera has reached the chosen character.
	/// </summary>
	public class CameraFinishSignal : Signal<TallenorRoleEntity>
	{
	}
}
