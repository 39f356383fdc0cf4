using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The dress catalogue: categories with their items, the dress-up scenes with the items and
	/// suits each offers, and what each role wears at first.
	/// Items are named "{category}_{NNN}"; head and body items belong to the "basic" category, and
	/// hair items are "hair_{shape}_{colour}".
	/// </summary>
	public class TallenorAssetConfigHolder
	{
		public static readonly string[] SceneIds = { "PopShop", "ClubCraze", "Eclaires", "RMoney", "SunSports" };
		public static readonly string[] SceneCategories = { "dress", "top", "bottom", "shoes", "stockings", "accessories" };
		private const int ItemsPerScene = 3;

		private readonly Dictionary<string, TallenorDressCategoryHolder> m_Categories = new Dictionary<string, TallenorDressCategoryHolder>();
		private readonly Dictionary<string, TallenorDressItemHolder> m_Items = new Dictionary<string, TallenorDressItemHolder>();
		private readonly Dictionary<string, List<string>> m_SceneItems = new Dictionary<string, List<string>>();

		public TallenorAssetConfigHolder()
		{
			for (int s = 0; s < SceneIds.Length; s++)
			{
				List<string> items = new List<string>();
				foreach (string category in SceneCategories)
				{
					for (int i = 1; i <= ItemsPerScene; i++)
					{
						items.Add(GetItemHolder(string.Format("{0}_{1:D3}", category, s * ItemsPerScene + i)).id);
					}
				}
				m_SceneItems[SceneIds[s]] = items;
			}
			for (int i = 1; i <= 5; i++)
			{
				GetItemHolder(string.Format("head_{0:D3}", i));
				GetItemHolder(string.Format("body_{0:D3}", i));
				GetItemHolder(string.Format("hair_{0:D3}_{1:D3}", i, 1));
			}
			GetItemHolder("accessories_glasses_001").CoverLayer = TallenorDressCoverLayer.Head_Glasses;
			GetItemHolder("accessories_gloves_001").CoverLayer = TallenorDressCoverLayer.Top_Gloves;
		}

		public TallenorDressCategoryHolder GetCategoryHolder(string categoryId)
		{
			TallenorDressCategoryHolder holder;
			if (!m_Categories.TryGetValue(categoryId, out holder))
			{
				holder = new TallenorDressCategoryHolder();
				holder.id = categoryId;
				holder.isMain = categoryId != "stockings" && !categoryId.StartsWith("accessories");
				m_Categories[categoryId] = holder;
			}
			return holder;
		}

		/// <summary>
		/// The catalogue entry of the item, made from its name the first time it is asked for.
		/// </summary>
		public TallenorDressItemHolder GetItemHolder(string itemId)
		{
			TallenorDressItemHolder item;
			if (!m_Items.TryGetValue(itemId, out item))
			{
				string category = itemId.Substring(0, itemId.LastIndexOf('_'));
				if (category.StartsWith("hair"))
				{
					category = "hair";
				}
				else if (category == "head" || category == "body")
				{
					category = "basic";
				}
				item = new TallenorDressItemHolder();
				item.id = itemId;
				TallenorDressCategoryHolder parent = GetCategoryHolder(category);
				item.ParentHolder = parent;
				parent.itemHolders.Add(item);
				m_Items[itemId] = item;
			}
			return item;
		}

		/// <summary>
		/// The items that a dress-up scene offers, in category order.
		/// </summary>
		public List<string> GetSceneItems(string sceneId)
		{
			List<string> items;
			return m_SceneItems.TryGetValue(sceneId, out items) ? items : new List<string>();
		}

		/// <summary>
		/// What a role wears when it is made: a head, a body, hair and a first outfit.
		/// </summary>
		public List<string> GetDefaultItems(string roleConfigId)
		{
			int n = (int)System.Enum.Parse(typeof(Game.GameRoleID), roleConfigId) + 1;
			return new List<string>
			{
				string.Format("head_{0:D3}", n),
				string.Format("body_{0:D3}", n),
				string.Format("hair_{0:D3}_{1:D3}", n, 1),
				string.Format("dress_{0:D3}", n),
				string.Format("shoes_{0:D3}", n),
			};
		}
	}
}
