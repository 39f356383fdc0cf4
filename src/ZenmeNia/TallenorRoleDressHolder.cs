using System.Collections.Generic;
using System.Linq;

namespace ZenmeNia
{
	/// <summary>
	/// A role's wardrobe: the dress-up scenes and the items and suits each of them offers.
	/// </summary>
	public class TallenorRoleDressHolder
	{
		private readonly List<TallenorRoleDressSceneHolder> m_SceneHolders = new List<TallenorRoleDressSceneHolder>();

		public TallenorRoleDressHolder(TallenorAssetConfigHolder config)
		{
			foreach (string sceneId in TallenorAssetConfigHolder.SceneIds)
			{
				TallenorRoleDressSceneHolder scene = new TallenorRoleDressSceneHolder();
				scene.id = sceneId;
				foreach (string itemId in config.GetSceneItems(sceneId))
				{
					scene.itemHolders.Add(new TallenorRoleDressItemHolder(config.GetItemHolder(itemId)));
				}
				m_SceneHolders.Add(scene);
			}
		}

		public TallenorRoleDressSceneHolder GetSceneHolder(string sceneId)
		{
			return m_SceneHolders.FirstOrDefault(s => s.id == sceneId);
		}

		public List<TallenorRoleDressSceneHolder> GetSceneHoldersContainItem(string itemId)
		{
			return m_SceneHolders.Where(s => s.itemHolders.Any(i => i.LinkedDressItemHolder.id == itemId)).ToList();
		}

		/// <summary>
		/// The items of the scenes, of the given categories, that are not bought yet; distinct gives
		/// an item offered by several scenes once.
		/// </summary>
		public List<TallenorRoleDressItemHolder> GetUnOwnedItemHolders(List<string> categories, bool distinct)
		{
			TallenorDressStateModel stateModel = TallenorRoot.GetInstance<TallenorDressStateModel>();
			IEnumerable<TallenorRoleDressItemHolder> items = m_SceneHolders.SelectMany(s => s.itemHolders)
				.Where(i => categories.Contains(i.LinkedDressItemHolder.ParentHolder.id) && !stateModel.IsPurchased(i.LinkedDressItemHolder.id));
			return (distinct ? items.GroupBy(i => i.LinkedDressItemHolder.id).Select(g => g.First()) : items).ToList();
		}

		/// <summary>
		/// A whole outfit of the scene: a dress or a top and bottom, with shoes, stockings and an
		/// accessory; a random one, or else the scene's first.
		/// </summary>
		public List<string> GetRandomSuitItemIds(string sceneId, bool isRandom)
		{
			TallenorRoleDressSceneHolder scene = GetSceneHolder(sceneId);
			List<string> suit = new List<string>();
			if (scene == null)
			{
				return suit;
			}
			Dictionary<string, List<string>> byCategory = scene.itemHolders.GroupBy(i => i.LinkedDressItemHolder.ParentHolder.id)
				.ToDictionary(g => g.Key, g => g.Select(i => i.LinkedDressItemHolder.id).ToList());
			int count = byCategory["shoes"].Count;
			int index = isRandom ? UnityEngine.Random.Range(0, count) : 0;
			if (isRandom && UnityEngine.Random.Range(0, 2) == 0)
			{
				suit.Add(byCategory["top"][index]);
				suit.Add(byCategory["bottom"][index]);
			}
			else
			{
				suit.Add(byCategory["dress"][index]);
			}
			suit.Add(byCategory["shoes"][index]);
			suit.Add(byCategory["stockings"][index]);
			suit.Add(byCategory["accessories"][index]);
			return suit;
		}
	}
}
