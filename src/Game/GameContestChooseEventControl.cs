/*
 * Shows the contest's event cards, lets the player pick one, and plays the animations around that
 * choice. ShowChooseEvent is the entry point: Init builds one card per random event from
 * GlobalData and logs impressions, then the cards drop in, or, when returning from the contest
 * scene, the scene popup opens at once. A click on a card opens the mini store, requests a
 * rewarded video, or records the event as current and moves on. SelectEventAction runs from the
 * first-time flow or from the popup's ready button: it clears the other cards, hides this view and
 * raises ChooseEventEnd. CanClick and the TouchEnable flag keep input out while a selection or an
 * animation runs.
 */
using TabTale;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class GameContestChooseEventControl : GameView
    {
        public static Action ChooseEventEnd;

        [SerializeField] private Transform m_EventItemParent;
        [SerializeField] private GameObject m_ChooseBG;
        private float[] m_ItemsPox;
        private float m_ItemPoY;
        private GameContestEventItemView m_SelectEventItem;

        private List<GameContestEventItemView> m_EventItems;

        [SerializeField] private GameContestSceneManage m_ContestSceneManage;

        private bool CanClick = true;

        [Inject]
        public GameGlobalData GlobalData { get; set; }

        [Inject]
        public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }

        [Inject]
        public TallenorPopupClosedSignal popupCloseSignal { get; set; }

        protected override void Start()
        {
            base.Start();
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();

            uiButtonClickSignal.AddListener(OnUIButtonClick);
            GameContestChooseScenePopup.ClickReadyButton += OnClickReadyButton;
        }
        
        protected override void RemoveListeners()
        {
            uiButtonClickSignal.RemoveListener(OnUIButtonClick);
            GameContestChooseScenePopup.ClickReadyButton -= OnClickReadyButton;
            base.RemoveListeners();
        }

        void Init()
        {
            // Four fixed x slots, so card i is placed at slot i.
            m_ItemsPox = new float[] { -384, -128, 128, 384 };
            m_ItemPoY = -70;

            m_EventItems = new List<GameContestEventItemView>();

            var events = GlobalData.GetRandomEvents();
			for(int i = 0; i < events.Count; i ++)
			{
                GameContestEventItemView temp = TallenorLoad.Instantiate<GameContestEventItemView>(GameContestData.EventItemPrefabsPath, m_EventItemParent, TallenorLoad.TransStayOption.Non);
                temp.init(events[i] , this);
				
				// Cards start at y 0; ShowEventAction moves them to 768 and then down to
				// m_ItemPoY, but the return path leaves them at 0.
				temp.transform.localPosition = new Vector3(m_ItemsPox[i], 0, 0);

				m_EventItems.Add(temp);

				// On a return from the contest scene, the card for the current event is
				// preselected so that the ready button can animate it without a new click.
				if(GlobalData.BackToSceneID == TallenorSceneID.Contest && events[i] == GlobalData.CurEventItemData)
				{
					m_SelectEventItem = temp;
				}

				// Free cards are always logged as an impression; RV-locked cards only if the
				// contest store item is bought or a video is ready; time-locked cards only if it
				// is bought or the daily event is available.
				switch(temp.EventItemData.m_EventStatusType)
				{
					case EventStatusType.Free:
						var freeCustomDict = new Dictionary<string, object>();
						freeCustomDict.Add("Event" , temp.EventItemData.m_FlurryName + "_free");
						CCFlurry.LogEvent("Contest_Choose_PopUp_Event_Impression" , freeCustomDict);
						break;
					case EventStatusType.RVLock:
						if(GlobalData.IsPurchased(TallenorStoreID.Contest) || TallenorMainController.AdsControl.RVReady)
						{
							var rvLockCustomDict = new Dictionary<string, object>();
							rvLockCustomDict.Add("Event" , temp.EventItemData.m_FlurryName + "_RV_locked");
							CCFlurry.LogEvent("Contest_Choose_PopUp_Event_Impression" , rvLockCustomDict);
						}
						break;
					case EventStatusType.TimeLock:
						if(GlobalData.IsPurchased(TallenorStoreID.Contest) || GlobalData.ContestEventAvailable)
						{
							var timeCustomDict = new Dictionary<string, object>();
							timeCustomDict.Add("Event" , temp.EventItemData.m_FlurryName + "_daily_unlocked");
							CCFlurry.LogEvent("Contest_Choose_PopUp_Event_Impression" , timeCustomDict);
						}
						break;
				}
			}
        }

        private void OnUIButtonClick(TallenorUINormalButton button)
        {
            if(!CanClick)
            {
                return;
            }
            if (button is GameContestEventItemView)
            {
                m_SelectEventItem = (GameContestEventItemView)button;

                // A card showing its lock mask ignores the click entirely, with nothing logged.
                if(m_SelectEventItem.m_LockMask.activeSelf)
				{
				 	return ;
				}

				var selectCustomDict = new Dictionary<string, object>();
				// The analytics suffix comes from m_EventStatusType, but the action below branches
				// on the separate ItemStatus.
				switch(m_SelectEventItem.EventItemData.m_EventStatusType)
				{
					case EventStatusType.Free:
						selectCustomDict.Add("Event" , m_SelectEventItem.EventItemData.m_FlurryName + "_free");
						break;
					case EventStatusType.RVLock:
						selectCustomDict.Add("Event" , m_SelectEventItem.EventItemData.m_FlurryName + "_RV_locked");
						break;
					case EventStatusType.TimeLock:
						selectCustomDict.Add("Event" , m_SelectEventItem.EventItemData.m_FlurryName + "_daily_unlocked");
						break;
				}
				CCFlurry.LogEvent("Contest_Choose_PopUp_Selected" , selectCustomDict);

                switch(m_SelectEventItem.ItemStatus)
                {
                    case EventItemStatus.Lock:
                    case EventItemStatus.TimeLock:
                    {
                        TallenorMainController.ShowMiniStorePopup(TallenorStoreID.Contest,TallenorMiniStoreOpenType.ItemClickMiniStore);
                        break;
                    }
                    case EventItemStatus.RV:
                    {
                            // The event is recorded as current before the video request is made.
                            GlobalData.CurEventItemData = m_SelectEventItem.EventItemData;

                            TallenorMainController.AdsControl.RequesetRV(m_SelectEventItem);

							var customDict = new Dictionary<string, object>();
                            customDict.Add("Available_Clicks" , m_SelectEventItem.EventItemData.m_FlurryName);
                            CCFlurry.LogEvent("Video_Clicked" , customDict);
		                    break;
                    }
                    default:
                    {
                        GlobalData.CurEventItemData = m_SelectEventItem.EventItemData;
                        // During the first-time flow the scene popup is skipped and the selection
                        // animation starts straight away.
                        if(!GlobalRecordModel.FirstTimeFlowOver)
                        {
                            OnClickReadyButton();
                            CCFlurry.LogEvent("FirstTimeFlow_8_Event_Selected");
                        }
                        else
                        {
                            CovershootRecordData.Instance.SelectTheme = m_SelectEventItem.GetThemeName();
                            ShowSelectScene();
                        }
                        break;
                    }
                }
            }
        }

        public void OnClickReadyButton()
        {
            // ShowChooseEvent lets clicks in again.
            CanClick = false;
            Debug.LogError("OnClickReadyButton");
            // This is also the handler for the popup's ready button, so both paths end in the same
            // animation.
            StartCoroutine(SelectEventAction());
        }

		[Inject]
        public TallenorGlobalRecordModel GlobalRecordModel { get; set; }

        //选中动画
        IEnumerator SelectEventAction()
        {
            // Touch stays off for the whole animation and is turned back on only as the last step.
            TallenorMainController.Instance.TouchEnable = false;

            for (int i = 0; i < m_EventItems.Count; i++)
            {
                if(m_EventItems[i] != m_SelectEventItem)
                {
                    // Unselected cards rise to y 768, the same height ShowEventAction drops them
                    // from.
                    CCAction.MoveLocalY(m_EventItems[i].gameObject, 768, 0.4f, LeanTweenType.easeInOutSine);
                }
            }

            // Waiting only 0.2 s lets the centring start while the other cards are still moving;
            // the 0.4 s wait after it lets the centring finish, 0.6 s in all.
            yield return new WaitForSeconds(0.2f);
            
            CCAction.MoveLocalX(m_SelectEventItem.gameObject, 0, 0.4f, LeanTweenType.linear);
            
            yield return new WaitForSeconds(0.4f);

            for (int i = 0; i < m_EventItems.Count; i++)
            {
                m_EventItems[i].gameObject.SetActive(false);
            }

            // Listeners are told only after every card is hidden, and before the background fades.
            ChooseEventEnd.Invoke();

            // The background fades to almost zero alpha over 0.5 s, and the wait below matches
            // that before the view is deactivated.
            LeanTween.alpha(m_ChooseBG, 0.001f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            gameObject.SetActive(false);

            TallenorMainController.Instance.TouchEnable = true;

        }

        public void ShowChooseEvent()
        {
            // Init runs on every show and rebuilds the card list, so the card positions and the
            // selection come from this call.
            Init();
            CanClick = true;

            if (GlobalData.BackToSceneID == TallenorSceneID.Contest)
            {
                // The flag is reset so that the next show plays the normal drop-in animation.
                GlobalData.BackToSceneID = TallenorSceneID.None;

                ShowSelectScene();

                CCFlurry.LogEvent("Contest_GetReady_Return");
            }
            else
            {
                StartCoroutine(ShowEventAction());
            }
        }

        IEnumerator ShowEventAction()
        {
            TallenorMainController.Instance.TouchEnable = false;

            for (int i = 0; i < m_EventItems.Count; i++)
            {
                // Every card is parked above the view at its own x slot before any of them moves.
                m_EventItems[i].transform.localPosition = new Vector3(m_ItemsPox[i], 768, 0);
            }

            for (int i = 0; i < m_EventItems.Count; i++)
            {
                // The drops are staggered by 0.2 s, each taking 0.4 s; with four cards they start
                // at 0, 0.2, 0.4 and 0.6 s, so touch comes back at 0.8 s while the last card is
                // still landing until 1.0 s.
                CCAction.MoveLocalY(m_EventItems[i].gameObject, m_ItemPoY , 0.4f , LeanTweenType.easeOutBack);

                yield return new WaitForSeconds(0.2f);

                // The card sound plays after each wait, so it lands mid-drop rather than at the
                // start.
                TallenorAudio.PlaySound(TallenorAudioID.Contest_Cards_In , false);
            }
            
            TallenorMainController.Instance.TouchEnable = true;

            if(!GlobalRecordModel.FirstTimeFlowOver)
            {
                CCFlurry.LogEvent("FirstTimeFlow_7_Choose_Event_PopUp_Open");
            }
        }

        void ShowSelectScene()
        {
            CCFlurry.LogEvent("Contest_GetReady_PopUp_Open");
            TallenorMainController.ShowPopup(GameContestData.ChooseScenePopPrefabsPath, IModalMaskType.Masked);
        }
    }
}
