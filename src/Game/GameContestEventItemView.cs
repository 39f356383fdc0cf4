using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An event card of the contest, named after its event. A free card can be played; the others
	/// show a lock until bought, until a reward video unlocks them for one show, or, for the daily
	/// event, until its day.
	/// </summary>
	public class GameContestEventItemView : TallenorUINormalButton, ITallenorRVItem
	{
		public GameObject m_LockMask;

		[SerializeField]
		private GameObject m_LockIcon;

		[Inject]
		public GameGlobalData GlobalData { get; set; }

		[Inject]
		public GameRecordStateModel RecordStateModel { get; set; }

		public EventItemData EventItemData { get; private set; }

		public EventItemStatus ItemStatus
		{
			get
			{
				if (EventItemData.m_EventStatusType == EventStatusType.Free || GlobalData.IsPurchased(TallenorStoreID.Contest))
				{
					return EventItemStatus.Unlock;
				}
				if (EventItemData.m_EventStatusType == EventStatusType.TimeLock)
				{
					return GlobalData.ContestEventAvailable ? EventItemStatus.Unlock : EventItemStatus.TimeLock;
				}
				if (RecordStateModel.IsTempUnlocked(RVKey))
				{
					return EventItemStatus.Unlock;
				}
				return TallenorMainController.AdsControl.RVReady ? EventItemStatus.RV : EventItemStatus.Lock;
			}
		}

		public string RVKey
		{
			get { return EventItemData.m_EventName; }
		}

		public void init(EventItemData data, GameContestChooseEventControl owner)
		{
			EventItemData = data;
			gameObject.name = data.m_EventName;
			m_LockMask.SetActive(false);
			UpdateState();
		}

		public string GetThemeName()
		{
			return EventItemData.m_EventName;
		}

		/// <summary>
		/// A video watched to the end unlocks the event until a show starts.
		/// </summary>
		public void OnRVResult(bool success)
		{
			if (success)
			{
				RecordStateModel.AddTempUnlocked(RVKey);
				UpdateState();
			}
		}

		private void UpdateState()
		{
			m_LockIcon.SetActive(ItemStatus != EventItemStatus.Unlock);
		}
	}
}
