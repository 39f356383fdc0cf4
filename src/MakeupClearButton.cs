/*
 * A drag tool in the makeup item list that wipes a face region. CreateClearButton instantiates its
 * prefab under a parent. SetData stores the category and derives the MakeupClearTag region from
 * it. When a drag starts, the tool finds and caches the scene manager, plays a click sound, turns
 * the camera to the character and starts the category's character animation. On every drag move
 * over a collider tagged with the same region it dispatches makeupClearSignal, and drag end stops
 * the guide and the animation. SetData must come before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;


    public class MakeupClearButton : TallenorScrollDragButton
    {
        [Inject]
        public MakeupClearSignal makeupClearSignal { get; set; }

        private MakeupClearTag m_ClearTag;

        private TallenorMakeupCategory CurCategory;

        public static MakeupClearButton CreateClearButton(Transform parent)
        {
            return TallenorLoad.InstantiateOrCreate<MakeupClearButton>("prefabs/makeup_item_clear", parent, TallenorLoad.TransStayOption.Non);
        }

        public void SetData(TallenorMakeupCategory category)
        {
            CurCategory = category;
            InitTag(category);
        }

        protected void InitTag(TallenorMakeupCategory category)
        {
            switch (category)
            {
                case TallenorMakeupCategory.Cheek:
                    m_ClearTag = MakeupClearTag.Cheek;
                    break;
                case TallenorMakeupCategory.Eyebrow:
                case TallenorMakeupCategory.Eyecolor:
                case TallenorMakeupCategory.Eyelash:
                case TallenorMakeupCategory.Eyeline:
                case TallenorMakeupCategory.Eyeshadow:
                    m_ClearTag = MakeupClearTag.Eye;
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    m_ClearTag = MakeupClearTag.Mouth;
                    break;
                // Any category not listed here, Painting included, clears the whole face region.
                default:
                    m_ClearTag = MakeupClearTag.face;
                    break;
            }
        }

        private Game.IMakeupScene manager;

        protected override void OnStartDarg()
        {
            base.OnStartDarg();
            if (manager == null)
            {
                // The manager is looked up only on the first drag and then reused; the scene found
                // is cast to IMakeupScene.
                manager = (Game.IMakeupScene)FindObjectOfType<Game.GameGenericSceneBase>();
            }
            TallenorAudio.PlaySound(Game.TallenorAudioID.Button_Click_03,false);
            manager.CameraCharacter(true);
            manager.PlayCharacterAnimation(CurCategory, true);
        }

        protected override void OnCCDragMove(PointerEventData eventData)
        {
            base.OnCCDragMove(eventData);
            // This fires on every move event while the pointer is over the region, so listeners
            // can get many dispatches in one drag.
            if (MakeupClearTool.IsTouchCollider(m_ClearTag))
            {
                makeupClearSignal.Dispatch(CurCategory);
            }
        }

        protected override void OnCCDragEnd(PointerEventData eventData)
        {
            base.OnCCDragEnd(eventData);
            manager.StopGuide();
            manager.PlayCharacterAnimation(CurCategory, false);
        }
    }
