using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The role's shadow: the angles it is cast at, in the role's own space or in the world's.
	/// </summary>
	public class TallenorRoleShadow : MonoBehaviour
	{
		public bool ShadowAnglesInLocalSpace { get; set; }

		public Vector3 ShadowAngles { get; set; }
	}
}
