/*
 * Drives one day slot in the daily bonus progress strip. On register it subscribes to the progress
 * and state-update signals, fills its title from a localized format string with DayIndex, and
 * hides its "todaytips" child. Each progress dispatch resets all three panels, then shows the one
 * that matches how DayIndex compares to the current day, and places the tip. A state update
 * animates the complete symbol in, but only on the slot whose DayIndex equals the dispatched day.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using ZenmeNia;
using Game;
using UnityEngine.UI;
using TabTale;


public class DailyBounsProgressView : GameView {
		[SerializeField]
		private Image haveCompletePanel;
		[SerializeField]
		private Image ActivePanel;
		[SerializeField]
		private Image willshowPanel;
		[SerializeField]
		private Text textTitle;
		[SerializeField]
		private int DayIndex;

		[SerializeField]
		private GameObject completeSymbol;
		private GameObject todayTip;

    [Inject]
    public DailyProgressSignal mDailyProgressSignal { get; set; }

    [Inject]
    public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal { get; set; }

    protected override void OnRegister()
    {
      mDailyProgressSignal.AddListener(initUI);
	  mDailyProgressStateUpdateSignal.AddListener(ShowCompleteAnim);
      base.OnRegister();

			
			textTitle.text = string.Format(GameLocalization.Get("txt_dailybonus_day"), DayIndex);
			todayTip = transform.FindChild("todaytips").gameObject;
			todayTip.SetActive(false);
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();

        mDailyProgressSignal.RemoveListener(initUI);
	    mDailyProgressStateUpdateSignal.RemoveListener(ShowCompleteAnim);
    }

    private void initUI(int curDay, bool TodayIsAvail)
    {
			// Hiding all panels first means only one is left active, because the three comparisons
			// below cover every possible curDay.
			SetPanelControl(false);

			if (DayIndex == curDay)
			{
					if (TodayIsAvail)
					{
							ActivePanel.gameObject.SetActive(true);
							completeSymbol.SetActive(false);
					}
					else
					{
							willshowPanel.gameObject.SetActive(true);
							completeSymbol.SetActive(false);
					}
			}
			else if (DayIndex > curDay)
			{
					willshowPanel.gameObject.SetActive(true);
					completeSymbol.SetActive(false);
			}
			else if (DayIndex < curDay)
			{
					haveCompletePanel.gameObject.SetActive(true);
					completeSymbol.SetActive(true);
			}


			// When today's bonus is available, the tip marks today; otherwise it marks the
			// previous day.
			if (TodayIsAvail)
			{
					bool b = DayIndex == curDay;
					todayTip.SetActive(b);
			}
			else
			{
					// Wraps around a five-day cycle, e.g. curDay 3 gives 2 and curDay 1 gives 5.
					int previousDay = curDay - 1 < 1 ? 5 : curDay - 1;
					bool b = DayIndex == previousDay;
					todayTip.SetActive(b);
			}
    }

    private void SetPanelControl(bool show)
    {
        haveCompletePanel.gameObject.SetActive(show);
        ActivePanel.gameObject.SetActive(show);
        willshowPanel.gameObject.SetActive(show);
    }

    private void ShowCompleteAnim(int curDay)
    {
        // Every slot receives the same dispatch, so this check keeps the animation to one slot.
        if (DayIndex != curDay)
        {
            return;
        }

        completeSymbol.SetActive(true);
        haveCompletePanel.gameObject.SetActive(true);
        ActivePanel.gameObject.SetActive(false);
        // The symbol starts transparent at double scale, then over 0.3 s tweens to opaque white
        // and scale 1.
        completeSymbol.GetComponent<Image>().color = Color.clear;
        LeanTween.color(completeSymbol.GetComponent<RectTransform>(), Color.white, 0.3f);
        completeSymbol.transform.localScale = Vector3.one * 2f;
        LeanTween.scale(completeSymbol, Vector3.one, 0.3f);
    }
}
