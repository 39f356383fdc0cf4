using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The shine on a dress item that has just been put on; it goes after a second.
	/// </summary>
	public class TallenorSkinnedMeshEffect : MonoBehaviour
	{
		private const float Duration = 1f;

		public static TallenorSkinnedMeshEffect Create(SkinnedMeshRenderer renderer)
		{
			TallenorSkinnedMeshEffect effect = renderer.gameObject.AddComponent<TallenorSkinnedMeshEffect>();
			Destroy(effect, Duration);
			return effect;
		}
	}
}
