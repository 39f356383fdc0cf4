using System.Collections;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The screen shown while a scene changes: In covers the old scene, Out uncovers the new one.
	/// </summary>
	public abstract class TallenorSceneTransitionBase : MonoBehaviour
	{
		public abstract IEnumerator TransitionInAsync();

		public abstract IEnumerator TransitionOutAsync();
	}
}
