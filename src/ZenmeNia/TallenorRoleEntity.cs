using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A character: its model (the first child), body parts, clothes and animation.
	/// </summary>
	public class TallenorRoleEntity : MonoBehaviour
	{
		public TallenorRoleBody Body { get; private set; }

		public TallenorRoleDress Dress { get; private set; }

		public CCCharacterAnimation Animation { get; private set; }

		public TallenorRoleShadow Shadow { get { return TallenorLoad.GetOrAddComponent<TallenorRoleShadow>(gameObject); } }

		/// <summary>
		/// Dresses the model in the role's first outfit.
		/// </summary>
		public void Init(string configID, GameObject model, TallenorAssetConfigHolder config)
		{
			Body = new TallenorRoleBody(model.transform);
			Dress = new TallenorRoleDress(config, model.transform);
			Animation = TallenorLoad.GetOrAddComponent<CCCharacterAnimation>(model);
			Dress.AddDressItem(config.GetDefaultItems(configID), null);
		}
	}
}
