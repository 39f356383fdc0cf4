using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;
using Game;

/// <summary>
/// An item of the nail panel's list. Dragged sideways out of the list it is put on the hand: the
/// subclasses do that in OnItemDragStart, OnItemDragMove (each move while out of the list) and
/// OnItemDragEnd. The first three items of a list are free; the others are bought with gold first.
/// </summary>
public class NailItemButton : TallenorScrollDragButton
{
	private const int FreeCount = 3;
	private const int Price = 40;

	protected NailItemData m_Data;

	protected GameButtonStateControl m_ButtonState;

	protected CCNailControl m_NailControl;

	protected NailGuideControl m_GuideContorl;

	protected NailColliderControl m_ColliderControl;

	/// <summary>
	/// Set once the item has been put on the hand.
	/// </summary>
	protected bool m_IsUsed;

	[Inject]
	public NailStateModel nailStateModel { get; set; }

	/// <summary>
	/// Makes the item from its prefab under parent, for the hand of nailControl.
	/// </summary>
	public static NailItemButton Create(string prefabPath, NailItemData data, Transform parent, CCNailControl nailControl, NailGuideControl guideControl)
	{
		NailItemButton button = TallenorLoad.Instantiate(prefabPath, parent, TallenorLoad.TransStayOption.Non).GetComponent<NailItemButton>();
		button.m_Data = data;
		button.m_NailControl = nailControl;
		button.m_ColliderControl = nailControl.ColliderControl;
		button.m_GuideContorl = guideControl;
		button.Init();
		return button;
	}

	/// <summary>
	/// Sets the lock of the item, when the button has one, from its key.
	/// </summary>
	protected virtual void Init()
	{
		m_ButtonState = GetComponentInChildren<GameButtonStateControl>();
		if (m_ButtonState == null)
		{
			return;
		}
		TallenorLockableItemData itemData = new TallenorLockableItemData();
		itemData.itemId = m_Data.key;
		itemData.storeProductId = TallenorStoreID.AllItems;
		itemData.price = m_Data.sort_index <= FreeCount ? 0 : Price;
		itemData.lockType = TallenorLockType.Non;
		m_ButtonState.InitState(itemData, nailStateModel);
	}

	protected override void OnStartDarg()
	{
		base.OnStartDarg();
		OnItemDragStart();
	}

	protected override void OnCCDragMove(PointerEventData eventData)
	{
		base.OnCCDragMove(eventData);
		if (m_InDrag && CurMoveType == m_DefaultDragType)
		{
			OnItemDragMove();
		}
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		bool outOfList = CurMoveType == m_DefaultDragType;
		base.OnCCDragEnd(eventData);
		if (outOfList)
		{
			OnItemDragEnd();
		}
	}

	protected virtual void OnItemDragStart()
	{
	}

	protected virtual void OnItemDragMove()
	{
	}

	protected virtual void OnItemDragEnd()
	{
	}
}
