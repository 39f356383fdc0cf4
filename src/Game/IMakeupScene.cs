using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A makeup scene's manager, as the clear tool drives it: the camera in on the face, the face's
	/// clip for the category, and the guide stopped.
	/// </summary>
	public interface IMakeupScene
	{
		void CameraCharacter(bool zoomIn);

		void PlayCharacterAnimation(TallenorMakeupCategory _category, bool OnStart);

		void StopGuide();
	}
}
