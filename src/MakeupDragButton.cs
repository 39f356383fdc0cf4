/*
 * Makeup item button that adds lock and purchase state to dragging. Init also runs
 * InitStatusControl, which, when a GameButtonStateControl child exists, builds lockable item data
 * from the object name and item index and routes releases to OnClick. A click or drag start on an
 * item not yet purchased calls Work on the state control instead of dragging. OnCCDragMove always
 * sends the paint position first. Then, on the first move of a drag, it decides whether the
 * gesture scrolls the list or lifts the item, and later moves follow that choice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;
using Game;

    public class MakeupDragButton : TallenorMakeupItemButton
    {
        [Inject]
        public TallenorDressStateModel dressStateModel {
            get;
            set;
        }
        [Inject]
        public TallenorRoleControl roleControl {
            get;
            set;
        }
        [Inject]
        public GameGlobalData GlobalData { get; set; }

        [SerializeField]
        protected Transform m_OffsetTrans;

        private GameButtonStateControl m_StateControl;
        private TallenorLockableItemData m_Data;

        protected override void Init()
        {
            base.Init();
            InitStatusControl();
        }

        protected void InitStatusControl()
        {
            m_StateControl = this.GetComponentInChildren<GameButtonStateControl>();
            if (m_StateControl == null)
            {
                return;
            }
            // The item id is the GameObject's name, and every item is sold under the same store
            // product.
            m_Data = new TallenorLockableItemData();
            m_Data.itemId = name;
            m_Data.storeProductId = TallenorStoreID.AllItems;
           
            // Price and lock cycle with the index modulo 3. Indexes 0, 3 and 6 are unlocked and
            // cost 50 in the MakeupEyes scene or 60 elsewhere. Indexes 1, 4 and 7 cost 40 behind
            // RV. Indexes 2, 5 and 8 cost 40 behind IAP. A negative index gives a negative
            // remainder, so it falls to the IAP branch.
            switch (m_MakeupItemData.m_Index %3)
            {
                case 0:
                    if (GlobalData.CurSceneID == TallenorSceneID.MakeupEyes)
                    {
                        m_Data.price = 50;
                    }
                    else
                    {
                        m_Data.price = 60;
                    }
                    m_Data.lockType = TallenorLockType.Non;
                    break;
                case 1:
                    m_Data.price = 40;
                    m_Data.lockType = TallenorLockType.RV;
                    break;
                default:
                    m_Data.price = 40;
                    m_Data.lockType = TallenorLockType.IAP;
                    break;
            }

            if (m_MakeupItemData.Category == TallenorMakeupCategory.Eyebrow 
                || m_MakeupItemData.Category == TallenorMakeupCategory.Eyecolor 
                || m_MakeupItemData.Category == TallenorMakeupCategory.Eyelash)
            {
                // The first item of Eyebrow, Eyecolor and Eyelash is free and unlocked, overriding
                // the price set above.
                if (m_MakeupItemData.m_Index == 0)
                {
                    m_Data.price = 0;
                    m_Data.lockType = TallenorLockType.Non;
                }
            }

            m_StateControl.InitState(m_Data, dressStateModel);
            m_StateControl.OnReleased = OnClick;
        }

        protected override void OnClick()
        {
            // A purchased item does nothing on click here; an unpurchased one passes the click to
            // the state control.
            if (m_StateControl != null && !m_StateControl.IsPurchased)
            {
                m_StateControl.Work();
            }
        }

        protected override void OnStartDarg()
        {
            if (m_StateControl != null && !m_StateControl.IsPurchased)
            {
                m_StateControl.Work();
                // The drag is ended at once with no event data, so an unpurchased item never
                // starts moving.
                OnCCDragEnd(null);
            }
            else
            {
                TallenorAudio.PlaySound(Game.TallenorAudioID.Button_Click_03,false);
                base.OnStartDarg();
            }
        }

        protected override void OnCCDragMove(PointerEventData eventData)
        {
            // The paint position is sent before the drag checks, so it goes out on every move,
            // even when no drag is active.
            var pos = TallenorMainController.UICamera.WorldToScreenPoint(m_PaintTrans.position);
            makeupPaintSignal.Dispatch(pos, m_MakeupItemData.Category);
            if (!m_InDrag)
            {
                return;
            }
            // When moving is disabled, every move is passed to the scroll view instead.
            if (!m_EnableMove && m_ScrollView != null)
            {
                m_ScrollView.OnDrag(eventData);
                return;
            }

            // The first move compares the drag start with the current point. A move in the scroll
            // direction releases the button press and hands the gesture to the scroll view. A move
            // in the default direction lifts the item.
            if (CurMoveType == DragMoveType.None)
            {
                CurMoveType = GetMoveType(DragStartPos, eventData.position);
                if (m_ScrollView != null && CurMoveType == m_ScrollView.DragType)
                {
                    base.OnButtonPress(false);
                    if (m_ScrollView != null)
                    {
                        m_ScrollView.OnDragStart(eventData);
                    }
                    return;
                }
                else if (CurMoveType == m_DefaultDragType)
                {
                    // A sibling index of 1000 puts the item last among its siblings, so it draws
                    // above them before it is moved under the drag root.
                    m_DragTrans.SetSiblingIndex(1000);
                    if (m_ScrollView != null)
                    {
                        m_DragTrans.SetParent(m_ScrollView.DragRootObj.transform);
                    }
                    OnStartDarg();
                }
            }
            else if (CurMoveType == m_DefaultDragType)
            {
                // Locked or unpurchased items stay where they are while the pointer moves.
                if (m_StateControl != null && m_StateControl.IsLocked)
                {
                    return;
                }
                if (m_StateControl != null && !m_StateControl.IsPurchased)
                {
                    return;
                }

                if (m_EnableSetPos)
                {

                    // The item goes to the pointer and is then shifted by the negative of the
                    // offset's local position in its own space, so an offset at local (0, 50)
                    // places the item 50 local units below the pointer.
                    m_DragTrans.position = CCTool.GetScreenToUIWorldPos(eventData.position);
                    if (m_OffsetTrans != null)
                    {
                        m_DragTrans.position = m_DragTrans.TransformPoint(-m_OffsetTrans.localPosition);
                    }
                }
            }
            else
            {
                // Any other direction puts the item back at its starting sibling index and lets
                // the list scroll.
                m_DragTrans.SetSiblingIndex(startSiblingIndex);
                if (m_ScrollView != null)
                {
                    m_ScrollView.OnDrag(eventData);
                }
            }
        }
    }
