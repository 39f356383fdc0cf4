using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A role on the stage. (Only what the cover-shoot record needs; the role system is issue 4's.)
	/// </summary>
	public class TallenorRoleEntity : MonoBehaviour
	{
		public TallenorRoleDress Dress
		{
			get { return GetComponent<TallenorRoleDress>(); }
		}
	}
}
