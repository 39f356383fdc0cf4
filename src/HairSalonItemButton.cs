/*
 * A scrollable, draggable item button for the hair style or hair color list. Create instantiates
 * the category's prefab, and InitInfo loads its icon, stores the color for color items, and sets
 * up a lockable state keyed by category and index. Clicks reach onHairItemClick only once the item
 * is purchased; otherwise the state control's Work runs instead, and its release callback also
 * forwards the click. Selection shows or hides a highlight object.
 */
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Game;
using strange.extensions.mediation.impl;

public class HairSalonItemButton : TallenorScrollDragButton
{
	public HairsalonCategory category;
	public Color hairColor;
    public int iconIndex;

	[SerializeField]
	private GameObject m_Selected;

	public GameObject selected
	{
		get
		{
			return m_Selected;
		}
	}

	[SerializeField]
    private Image iconImage;

    private GameObject iconObject;

    public bool m_MoveSelectSprite;

	/// <summary>
	/// Handlers default to empty lambdas so callers can invoke them without null checks.
	/// </summary>
	public Action<HairSalonItemButton> onHairItemClick = (t) => {};
	public Action<TallenorUIDragButton> onDressDragStart = (t) => {};
	public Action<HairSalonItemButton, DragMoveType> onDressDragMove = (t, d) => {};
	public Action<HairSalonItemButton, DragMoveType> onDressDragEnd = (t, d) => {};

	public Action<HairSalonItemButton, Action<bool>> onMoveBackFinish = (t, d) => {};

	public bool InSelected;

	protected GameButtonStateControl m_ButtonState;

	private bool isMoveOut;

    [Inject]
    public NailStateModel buttonStateModel { get; set; }


	protected override void OnClick ()
	{
		// An item that is not purchased hands the click to the state control and is not selected.
		if (!m_ButtonState.IsPurchased) {
			m_ButtonState.Work ();
			return;
		}

		onHairItemClick(this);
	}

	public static HairSalonItemButton Create(Transform parent, HairsalonCategory category, int pIconIndex = 0)
	{
		var go = TallenorLoad.Instantiate<HairSalonItemButton>(HairsalonCategoryExtensions.GetPrefabsName(category), parent);

		go.InitInfo(category, pIconIndex);

		return go;
	}

	public void SetSelected()
	{
		m_Selected.SetActive(true);
		InSelected = true;
	}

	public void SetUnSelected()
	{
		m_Selected.SetActive(false);
		InSelected = false;
	}

    public void InitInfo(HairsalonCategory _category, int pIconIndex)
    {
        category = _category;
        iconIndex = pIconIndex;

        if (category == HairsalonCategory.HairDress)
        {
            string iconPath = HeadDressPath();

            TallenorSprite.SetSprite(iconImage, iconPath);
            iconObject = iconImage.gameObject;

            iconImage.SetNativeSize();
        }
        else if (category == HairsalonCategory.HairColor)
        {
            // Color items also record their color, which SetColorselected elsewhere compares to
            // match buttons by color.
            hairColor = HairSalonData.Instance.GetChangeColorByIndex(iconIndex);

            string iconPath = ColorPath();

            TallenorSprite.SetSprite(iconImage, iconPath);
            iconObject = iconImage.gameObject;

            iconImage.SetNativeSize();
        }

		m_ButtonState = GetComponentInChildren<GameButtonStateControl>();
		// Routes the state control's release to the same click handler as a purchased click.
		m_ButtonState.OnReleased = () => {
			onHairItemClick(this); 
		};

		TallenorLockableItemData itemModel = new TallenorLockableItemData();
		// The item id is the category name plus a three-digit index; HairColor with index 5 gives
		// HairColor_005.
		itemModel.itemId = string.Format("{0}_{1:D3}", category.ToString(), pIconIndex);
		itemModel.storeProductId = TallenorStoreID.AllItems;
		itemModel.price = 40;
		itemModel.lockType = TallenorLockType.Non;

		if (null != m_ButtonState)
			m_ButtonState.InitState(itemModel, buttonStateModel);
    }

    private string HeadDressPath()
    {
        // The index is padded to two digits: index 3 reads item/ico_hair_03.
        return string.Format("item/ico_hair_{0:D2}", iconIndex);
    }

    private string ColorPath()
    {
        return string.Format("item/hairsalon_dye_{0:D2}", iconIndex);
    }

    protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);
	}

	protected override void OnCCDragEnd (PointerEventData eventData)
	{
		// Reports the end and its move type before the base handling runs.
		onDressDragEnd(this, CurMoveType);

        // iconObject is only assigned for the two known categories; any other category leaves it null
        // here.
        iconObject.transform.localScale = Vector3.one;
        
        base.OnCCDragEnd (eventData);
	}

    /// <summary>
    /// Selects the button and enables the highlight's Image only for true; false leaves the state
    /// unchanged.
    /// </summary>
    private void OnDressSelected(bool pSelected)
    {
        if (pSelected)
        {
            SetSelected();
            selected.GetComponent<Image>().enabled = true;
        }
    }
}
