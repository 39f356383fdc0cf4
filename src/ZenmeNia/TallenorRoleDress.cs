using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// What a role wears. (Only the members the cover-shoot record calls, wearing nothing; the role
	/// system is issue 4's.)
	/// </summary>
	public class TallenorRoleDress : MonoBehaviour
	{
		public TallenorRoleDressHolder DressHolder { get; private set; }

		public List<string> GetDressIdsByCategory(string category)
		{
			return new List<string>();
		}
	}
}
