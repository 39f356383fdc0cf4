/*
 * Init resolves the scene's wardrobe for the current role, rebuilds the category tabs and opens
 * the first one. A click on any tab reaches OnCategoryClick through the shared signal and rebuilds
 * the item list. Both lists come from the same item holders, grouped by the id of each item's
 * parent category. Init must run before any tab click, because ShowItems reads m_SceneHolder.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The dress-up panel: a tab for each category of the scene's wardrobe, and the items of the
	/// chosen category.
	/// </summary>
	public class TallenorDressupUIControl : MonoBehaviour
	{
		private const string CategoryPrefab = "prefabs/dressup_category";
		private const string ItemPrefab = "prefabs/dressup_item";
		private const float ButtonSpace = 120f;

		[SerializeField]
		private Transform m_CategoryParent;

		[SerializeField]
		private Transform m_ItemParent;

		private TallenorRoleDressSceneHolder m_SceneHolder;

		/// <summary>
		/// Lists the wardrobe of the scene for the current role, opened on its first category.
		/// </summary>
		public void Init(string sceneID)
		{
			TallenorRoleControl roleControl = TallenorRoot.GetInstance<TallenorRoleControl>();
			m_SceneHolder = roleControl.CurRole.Dress.DressHolder.GetSceneHolder(sceneID);
			Clear(m_CategoryParent);
			// Distinct keeps first-seen order, so the tabs follow the order of the items: items in
			// top, top, dress give tabs top, then dress.
			List<string> categories = m_SceneHolder.itemHolders.Select(i => i.LinkedDressItemHolder.ParentHolder.id).Distinct().ToList();
			for (int i = 0; i < categories.Count; i++)
			{
				TallenorDressupCategoryButton button = TallenorLoad.Instantiate<TallenorDressupCategoryButton>(CategoryPrefab, m_CategoryParent);
				button.name = categories[i];
				// Tabs run left to right, 120 apart, so the third tab sits at x 240.
				button.transform.localPosition = new Vector3(i * ButtonSpace, 0, 0);
				button.DressupCategoryData = new TallenorDressupCategoryData { CategoryID = categories[i] };
			}
			// Throws if the wardrobe has no items, because categories is then empty.
			ShowItems(categories[0]);
		}

		private void OnEnable()
		{
			// Listening only while enabled keeps a hidden panel from rebuilding its items.
			TallenorRoot.GetInstance<TallenorDressupCategoryBtnClickSignal>().AddListener(OnCategoryClick);
		}

		private void OnDisable()
		{
			TallenorRoot.GetInstance<TallenorDressupCategoryBtnClickSignal>().RemoveListener(OnCategoryClick);
		}

		private void OnCategoryClick(TallenorDressupCategoryButton button)
		{
			ShowItems(button.DressupCategoryData.CategoryID);
		}

		private void ShowItems(string category)
		{
			Clear(m_ItemParent);
			List<TallenorRoleDressItemHolder> items = m_SceneHolder.itemHolders.Where(i => i.LinkedDressItemHolder.ParentHolder.id == category).ToList();
			for (int i = 0; i < items.Count; i++)
			{
				TallenorDressupItemButton button = TallenorLoad.Instantiate<TallenorDressupItemButton>(ItemPrefab, m_ItemParent);
				button.name = items[i].LinkedDressItemHolder.id;
				// Items run downward, 120 apart, so the fourth item sits at y -360.
				button.transform.localPosition = new Vector3(0, -i * ButtonSpace, 0);
				button.DressupItemData = items[i];
				items[i].LinkedDressItemHolder.LoadIconImage(button.MainImage, false);
			}
		}

		private static void Clear(Transform parent)
		{
			foreach (Transform child in parent)
			{
				// Destroy takes effect at the end of the frame, so the old button is hidden now to
				// keep it from showing beside the new ones. The deferral also lets foreach walk
				// the children while they are being destroyed.
				child.gameObject.SetActive(false);
				Destroy(child.gameObject);
			}
		}
	}
}
