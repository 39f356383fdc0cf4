/*
 * A category button that loads from a prefab, takes its category's name and swaps icon and
 * background sprites between normal and selected. Every button listens on the shared click signal,
 * so one dispatch selects the buttons whose category matches the clicked one and deselects the
 * rest; selected or dragging buttons ignore touches.
 */
using ZenmeNia;
using UnityEngine;
using UnityEngine.UI;
namespace ZenmeNia
{
    public class TallenorMakeupCategoryButton : TallenorScrollDragButton
    {
        const string DefaultMakeupCategoryPath = "prefabs/Makeup_Category";
        TallenorMakeupCategoryData m_MakeupCategoryData = null;
        [SerializeField]
        Image m_CategoryIcon;
        [SerializeField]
        Image m_CategoryBG;

        bool m_IsSelect = false;
        #region Signals
        [Inject]
        public TallenorMakeupCategoryBtnClickSignal makeupCategoryBtnClick { get; set; }
        #endregion
        protected override void AddListeners()
        {
            base.AddListeners();
            makeupCategoryBtnClick.AddListener(OnMakeupCategoryBtnClick);
        }
        protected override void RemoveListeners()
        {
            makeupCategoryBtnClick.RemoveListener(OnMakeupCategoryBtnClick);
            base.RemoveListeners();
        }

        public static TallenorMakeupCategoryButton Create(TallenorMakeupCategoryData data, Transform parent)
        {
            // Data reaches a button only here; InitInfo stores it, renames the object after the
            // category and applies the unselected sprites.
            TallenorMakeupCategoryButton btn = TallenorLoad.Instantiate<TallenorMakeupCategoryButton>(DefaultMakeupCategoryPath, parent, TallenorLoad.TransStayOption.Non);
            btn.InitInfo(data);
            return btn;
        }

        private void InitInfo(TallenorMakeupCategoryData data)
        {
            m_MakeupCategoryData = data;
            name = m_MakeupCategoryData.Category.ToString();
            ChangeStatus();
        }

        public TallenorMakeupCategoryData MakeupCategoryData { get { return m_MakeupCategoryData; } }
        #region Event
        void OnMakeupCategoryBtnClick(TallenorMakeupCategoryButton pBtn)
        {
            // Categories are compared rather than button references, so any listening button with
            // the clicked category becomes selected.
            if (pBtn.MakeupCategoryData.Category == MakeupCategoryData.Category)
            {
                m_IsSelect = true;
            }
            else
            {
                m_IsSelect = false;
            }
            ChangeStatus();
        }

        private void ChangeStatus()
        {
            if (m_IsSelect)
            {
                TallenorSprite.SetSprite(m_CategoryIcon, m_MakeupCategoryData.m_IconSelectedPath, true);
                TallenorSprite.SetSprite(m_CategoryBG, m_MakeupCategoryData.m_BGSelectPath, true);
            }
            else
            {
                TallenorSprite.SetSprite(m_CategoryIcon, m_MakeupCategoryData.m_IconNormalPath, true);
                TallenorSprite.SetSprite(m_CategoryBG, m_MakeupCategoryData.m_BGNormalPath, true);
            }
        }
        #endregion
        protected override bool IsTouchEnabled
        {
            get
            {
                // A selected button refuses touches, so clicking the current category again
                // dispatches nothing.
                if (m_InDrag || m_IsSelect)
                    return false;

                return base.IsTouchEnabled;
            }
        }

        protected override void OnClick()
        {
            // The dispatch also reaches this button's own listener, which marks it selected.
            makeupCategoryBtnClick.Dispatch(this);
        }
    }
}
