/*
 * Each worn item is a set made of its holder and the model instantiated under the role's model.
 * AddDressItem looks the holder up in the config and removes and destroys every item that Replaces
 * says it displaces. It then instantiates and records the new model and calls onDone right away.
 * DressHolder is built from the same config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// What a role wears. One item a category: a new item replaces the one of its category, and a
	/// dress replaces a top and bottom, as they replace a dress.
	/// </summary>
	public class TallenorRoleDress
	{
		private readonly TallenorAssetConfigHolder m_Config;
		private readonly Transform m_Model;
		private readonly List<TallenorDressItemModelSet> m_Items = new List<TallenorDressItemModelSet>();

		public TallenorRoleDress(TallenorAssetConfigHolder config, Transform model)
		{
			m_Config = config;
			m_Model = model;
			DressHolder = new TallenorRoleDressHolder(config);
		}

		public TallenorRoleDressHolder DressHolder { get; private set; }

		public Transform GetBone(string boneName)
		{
			// Transform.Find matches a direct child by name, or follows a path with '/'. It gives
			// null when nothing matches.
			return m_Model.Find(boneName);
		}

		public List<TallenorDressItemModelSet> GetAllDressItems()
		{
			// Returns a copy, so a caller can add or remove items while walking it.
			return new List<TallenorDressItemModelSet>(m_Items);
		}

		public TallenorDressItemModelSet GetDressItem(string id)
		{
			return m_Items.FirstOrDefault(i => i.ItemHolder.id == id);
		}

		public List<TallenorDressItemModelSet> GetDressItemsByCategory(string category)
		{
			return m_Items.Where(i => i.ItemHolder.ParentHolder.id == category).ToList();
		}

		public List<string> GetDressIdsByCategory(string category)
		{
			return GetDressItemsByCategory(category).Select(i => i.ItemHolder.id).ToList();
		}

		public void AddDressItem(string id, Action<TallenorDressItemModelSet> onDone = null)
		{
			TallenorDressItemHolder holder = m_Config.GetItemHolder(id);
			// ToList fixes the matches first, so m_Items is not changed while it is being
			// filtered.
			RemoveItems(m_Items.Where(i => Replaces(holder, i.ItemHolder)).ToList());
			GameObject model = TallenorLoad.Instantiate(holder.ModelPath, m_Model, TallenorLoad.TransStayOption.Non);
			TallenorDressItemModelSet set = new TallenorDressItemModelSet(holder, model);
			m_Items.Add(set);
			if (onDone != null)
			{
				onDone(set);
			}
		}

		public void AddDressItem(List<string> ids, Action<List<TallenorDressItemModelSet>> onDone)
		{
			List<TallenorDressItemModelSet> sets = new List<TallenorDressItemModelSet>();
			foreach (string id in ids)
			{
				// Items go on in list order, so a later id can replace an earlier one in the same
				// call. For example, a top followed by a dress leaves only the dress worn, while
				// sets still includes the top's set.
				AddDressItem(id, sets.Add);
			}
			if (onDone != null)
			{
				onDone(sets);
			}
		}

		public void RemoveDressItem(List<string> ids, Action onDone)
		{
			RemoveItems(m_Items.Where(i => ids.Contains(i.ItemHolder.id)).ToList());
			if (onDone != null)
			{
				onDone();
			}
		}

		public void SetDressItemsActiveByCoverLayer(TallenorDressCoverLayer layer, bool active)
		{
			foreach (TallenorDressItemModelSet item in m_Items.Where(i => i.ItemHolder.CoverLayer == layer))
			{
				item.IsActive = active;
			}
		}

		/// <summary>
		/// Puts a model made for this role's skeleton on the role, where it stands.
		/// </summary>
		public void RebindModelBone(GameObject model)
		{
			// Passing true keeps the model's world position, rotation and scale while changing its
			// parent.
			model.transform.SetParent(m_Model, true);
		}

		/// <summary>
		/// Of the basic items, a head replaces a head and a body a body.
		/// </summary>
		private static bool Replaces(TallenorDressItemHolder newItem, TallenorDressItemHolder oldItem)
		{
			// For basic items, "head_02" replaces "head_01" because both start with "head", but it
			// does not replace "body_01". An id with no underscore is compared whole. A basic item
			// never replaces, and is never replaced by, an item of another category.
			string newCategory = newItem.ParentHolder.id, oldCategory = oldItem.ParentHolder.id;
			if (newCategory == "basic")
			{
				return oldCategory == "basic" && newItem.id.Split('_')[0] == oldItem.id.Split('_')[0];
			}
			if (newCategory == oldCategory)
			{
				return true;
			}
			// Any other category replaces its own. Beyond that, a dress replaces a top or a
			// bottom, and a top or a bottom replaces a dress.
			return newCategory == "dress" ? oldCategory == "top" || oldCategory == "bottom"
				: oldCategory == "dress" && (newCategory == "top" || newCategory == "bottom");
		}

		private void RemoveItems(List<TallenorDressItemModelSet> items)
		{
			foreach (TallenorDressItemModelSet item in items)
			{
				m_Items.Remove(item);
				// Destroy happens at the end of the frame, so the old model stays visible for the
				// rest of this frame.
				UnityEngine.Object.Destroy(item.Model);
			}
		}
	}
}
