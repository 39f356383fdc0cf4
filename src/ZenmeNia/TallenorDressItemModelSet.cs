using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A dress item worn by a role: its catalogue entry and its model's renderers.
	/// </summary>
	public class TallenorDressItemModelSet
	{
		public TallenorDressItemModelSet(TallenorDressItemHolder holder, GameObject model)
		{
			ItemHolder = holder;
			Model = model;
			ItemRenderers = new List<SkinnedMeshRenderer> { model.GetComponentInChildren<SkinnedMeshRenderer>(true) };
		}

		public TallenorDressItemHolder ItemHolder { get; private set; }

		public GameObject Model { get; private set; }

		public List<SkinnedMeshRenderer> ItemRenderers { get; private set; }

		/// <summary>
		/// Shows or hides the worn item.
		/// </summary>
		public bool IsActive
		{
			get { return Model.activeSelf; }
			set { Model.SetActive(value); }
		}
	}
}
