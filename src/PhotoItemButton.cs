/*
 * Provides one grid item for a category index. CreateItem instantiates the category's prefab and
 * InitInfo sets the index, the icon and a cleared selection marker. Clicks pass through an
 * optional lock control: while the item is not purchased, the lock control's Work runs instead of
 * onItemClick. InitStateControl builds the lock data and wires the lock's release back into
 * OnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using System;
using TabTale;
using Game;
using UnityEngine.EventSystems;


public class PhotoItemButton : TallenorScrollDragButton
{

    [SerializeField]
    private CoverEditCategory  category;

    [SerializeField]
    private int     itemIndex;

    [SerializeField]
    private GameObject m_Selected;
    [SerializeField]
    protected Image m_Icon;
    protected GameButtonStateControl m_StateControl;

    private static Action<PhotoItemButton> bgc;

    protected string PrefabsName = string.Empty;

    /// <summary>
    /// A no-op default lets OnClick call onItemClick without a null check.
    /// </summary>
    public  Action<PhotoItemButton>  onItemClick   = delegate(PhotoItemButton t) {};

    public CoverEditCategory Category
    {
        get
        {
            return category;
        }
    }

    public int ItemIndex
    {
        get
        {
            return itemIndex;
        }
    }

    public static PhotoItemButton CreateItem(CoverEditCategory category, int itemIndex, Transform parent)
    {
        PhotoItemButton item = TallenorLoad.InstantiateOrCreate<PhotoItemButton>(category.GetItemPrefabsName(), parent, TallenorLoad.TransStayOption.Non);

        // Whether the icon uses the sprite's native size is decided per category.
        item.InitInfo(category, itemIndex, category.needNativeSize() );

        return item;
    }

    public bool Selected
    {
        set
        {
                if (value)
                {
                    m_Selected.SetActive(true);
                }
                else
                {
                    m_Selected.SetActive(false);
                }
        }

    }

    protected virtual void InitInfo(CoverEditCategory mcategory, int index, bool needNativeSize = true)
    {
        Init();
        Selected = false;
        category = mcategory;
        itemIndex = index;
        m_Icon.SetSprite(category.GetItemSpritePath(index), needNativeSize);

    }

    protected virtual void Init()
    {

    }

    protected override void OnClick()
    {
        // With no lock control the item always counts as unlocked.
        if (m_StateControl != null && !m_StateControl.IsPurchased)
        {
            m_StateControl.Work();
            return;
        }
        onItemClick(this);
    }

    protected override void OnStartDarg()
    {
        
        base.OnStartDarg();
       
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
       
        
        base.OnCCDragEnd(eventData);
    }

    [Inject]
    public TallenorDressStateModel dressStateModel { get; set; }

    [Inject]
    public ReleaseGoldLockSignal releaseGoldLockSignal { get; set; }

    public TallenorLockableStateControl StateControl
    {
        get { return m_StateControl; }
    }

    public void InitStateControl(TallenorLockType locktype, string itemId)
    {
        // The lock control is looked up among the children once and then reused.
        if (m_StateControl == null)
            m_StateControl = GetComponentInChildren<GameButtonStateControl>();


        TallenorLockableItemData itemdate = new TallenorLockableItemData();
        itemdate.itemId = itemId;
        itemdate.storeProductId = TallenorStoreID.AllItems;
        // Every item shares the AllItems product id and price 100; only lockType differs between
        // items.
        itemdate.price = 100;


        itemdate.lockType = locktype;

        m_StateControl.InitState(itemdate, dressStateModel);
        // After a release, OnClick runs again and reaches onItemClick once IsPurchased reports
        // true.
        m_StateControl.OnReleased = OnClick;
    }

}
