/*
 * Drives the two makeup scroll lists: categories, and the items of the chosen category. Init
 * rebuilds the category list in a coroutine that blocks touch and scrolling, slides the grid down,
 * clears it, builds buttons and then unblocks. Building the categories dispatches a click for the
 * first one. The listener added in AddListeners then rebuilds the item list in the same way, with
 * one button per item plus a clear button at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace ZenmeNia
{
    public class MakeupUIControl:TabTale.GameView
    {
        [Inject]
        public TallenorMakeupCategoryBtnClickSignal makeupCategoryBtnClickSignal { get; set; }

        [Inject]
        public ITallenorMakeupData MakeupData { get; set; }

        [SerializeField]
        private TallenorScrollControl m_CategoryScroll;
        [SerializeField]
        private TallenorScrollControl m_ItemScroll;

        private List<TallenorMakeupCategoryButton> m_CategoryList = new List<TallenorMakeupCategoryButton>();
        private List<TallenorMakeupItemButton> m_ButtonList = new List<TallenorMakeupItemButton>();
        private Coroutine m_ItemListCoroutine;
        protected override void AddListeners()
        {
            base.AddListeners();
            makeupCategoryBtnClickSignal.AddListener(OnMakeupCategoryBtnClick);
        }

        protected override void RemoveListeners()
        {
            makeupCategoryBtnClickSignal.RemoveListener(OnMakeupCategoryBtnClick);
            base.RemoveListeners();
        }

        public void Init()
        {
            StartCoroutine(UpdateCategoryList());
        }

        private IEnumerator UpdateCategoryList()
        {
            // Touch and scrolling stay off until the new list is built, so no button can be
            // pressed while the old list is torn down.
            TallenorMainController.Instance.TouchEnable = false;
            m_CategoryScroll.ScrollRect.enabled = false;
            var rectTrans = m_CategoryScroll.GridGroup.GetComponent<RectTransform>();
            // The 0.3 s slide of -768 local Y matches the wait below, so clearing happens only
            // after the slide ends.
            CCAction.MoveLocalY(m_CategoryScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_CategoryScroll.Clear();
            // One-frame waits separate clearing, building and re-enabling.
            yield return new WaitForEndOfFrame();
            InitCategories();
            yield return new WaitForEndOfFrame();
            m_CategoryScroll.ScrollRect.enabled = true;
            TallenorMainController.Instance.TouchEnable = true;

        }

        private void InitCategories()
        {
            List<TallenorMakeupCategoryData> list = MakeupData.CategoryList();
            TallenorMakeupCategoryButton firstCategoryBtn = null;
            m_CategoryList.Clear();
            for (int i = 0; i < list.Count; ++i)
            {
                var item = TallenorMakeupCategoryButton.Create(list[i], m_CategoryScroll.GridGroup.transform);
                m_CategoryList.Add(item);
                // The first button created is kept. With an empty list nothing is dispatched, so
                // no item list is built.
                if (firstCategoryBtn == null)
                {
                    firstCategoryBtn = item;
                }
            }
            m_CategoryScroll.InitSize();
           
            if (firstCategoryBtn != null)
            {
                // Going through the signal runs the same path as a user tap, including the item
                // list rebuild.
                makeupCategoryBtnClickSignal.Dispatch(firstCategoryBtn);
            }
        }
        private void OnMakeupCategoryBtnClick(TallenorMakeupCategoryButton pButton)
        {
            // A rebuild still running is stopped, so only one list is ever built.
            if (m_ItemListCoroutine != null)
            {
                StopCoroutine(m_ItemListCoroutine);
            }
            m_ItemListCoroutine = StartCoroutine(UpdateItemList(pButton.MakeupCategoryData));
        }

        private IEnumerator UpdateItemList(TallenorMakeupCategoryData data)
        {
            TallenorMainController.Instance.TouchEnable = false;
            m_ItemScroll.ScrollRect.enabled = false;
            var rectTrans = m_ItemScroll.GridGroup.GetComponent<RectTransform>();
            CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            m_ItemScroll.Clear();
            yield return new WaitForEndOfFrame();
            InitCategoryItems(data);
            yield return new WaitForEndOfFrame();
            m_ItemScroll.ScrollRect.enabled = true;
            TallenorMainController.Instance.TouchEnable = true;
        }

        private void InitCategoryItems(TallenorMakeupCategoryData data)
        {
            // The grid layout comes from the category data before any buttons are added.
            m_ItemScroll.GridGroup.SetInfo(data.m_ItemGridInfo);
            var list = data.ItemList;
            m_ButtonList.Clear();
            // A null item list still gets the clear button below.
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    // Each button's prefab path comes from the data of its own item's category,
                    // looked up through MakeupData.
                    var item = TallenorMakeupItemButton.Create(MakeupData.GetCategoryData(list[i].Category).m_ItemPrefabsPath, list[i], m_ItemScroll.GridGroup.transform);
                    m_ButtonList.Add(item);
                }
            }

            // The clear button is always added after the items and takes the category shown in the
            // list.
            MakeupClearButton clearButton = MakeupClearButton.CreateClearButton(m_ItemScroll.GridGroup.transform);
            clearButton.SetData(data.Category);
            m_ItemScroll.InitSize();
            m_ItemScroll.SetGridEnable(true);
        }
    }
}
