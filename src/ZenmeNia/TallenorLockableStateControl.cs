using System;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// The lock of one item button. An item is bought once its model says so, when it is free (no
	/// lock and no price) or when its store product is bought. Otherwise a reward video or the store
	/// unlocks it, and an unlocked item is bought with gold. The label shows the price, the video
	/// or the store lock.
	/// </summary>
	public class TallenorLockableStateControl : GameView, ITallenorRVItem
	{
		public enum LabelState
		{
			None,
			Price,
			RV,
			IAP,
		}

		[SerializeField]
		protected Text m_PriceText;

		[SerializeField]
		protected GameObject m_RVLabel;

		[SerializeField]
		protected GameObject m_IAPLabel;

		protected TallenorLockableItemData m_StateData;

		protected ITallenorLockStateModel m_StateModel;

		protected LabelState m_LabelState;

		private bool m_TempUnlocked;

		/// <summary>
		/// Called when a reward video has unlocked the item for now.
		/// </summary>
		public Action onTempUnlocked = delegate
		{
		};

		[Inject]
		public GameGlobalData GlobalData { get; set; }

		[Inject]
		public TallenorStoreUpdateStateSignal storeUpdateStateSignal { get; set; }

		public bool IsPurchased
		{
			get
			{
				return m_StateModel.IsPurchased(m_StateData.itemId)
					|| (m_StateData.lockType == TallenorLockType.Non && m_StateData.price == 0)
					|| GlobalData.IsPurchased(m_StateData.storeProductId);
			}
		}

		public bool IsLocked
		{
			get { return m_StateData.lockType != TallenorLockType.Non && !m_TempUnlocked && !IsPurchased; }
		}

		public string RVKey
		{
			get { return m_StateData.itemId; }
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			storeUpdateStateSignal.AddListener(UpdateState);
		}

		protected override void RemoveListeners()
		{
			storeUpdateStateSignal.RemoveListener(UpdateState);
			base.RemoveListeners();
		}

		public virtual void InitState(TallenorLockableItemData stateData, ITallenorLockStateModel dataModel)
		{
			m_StateData = stateData;
			m_StateModel = dataModel;
			m_TempUnlocked = false;
			UpdateState();
		}

		/// <summary>
		/// A video item asks for a video; a store item opens the mini store of its product.
		/// </summary>
		public void TryUnlock()
		{
			if (m_StateData.lockType == TallenorLockType.RV)
			{
				TallenorMainController.AdsControl.RequesetRV(this);
			}
			else if (m_StateData.lockType == TallenorLockType.IAP)
			{
				TallenorMainController.ShowMiniStorePopup(m_StateData.storeProductId, TallenorMiniStoreOpenType.ItemClickMiniStore);
			}
		}

		public void OnRVResult(bool success)
		{
			if (success)
			{
				m_TempUnlocked = true;
				UpdateState();
				onTempUnlocked();
			}
		}

		/// <summary>
		/// Records the item as bought.
		/// </summary>
		public virtual bool Purchase()
		{
			m_StateModel.PurchaseItem(m_StateData.itemId);
			return true;
		}

		public void UpdateState()
		{
			if (IsPurchased)
			{
				m_LabelState = LabelState.None;
			}
			else if (IsLocked)
			{
				m_LabelState = m_StateData.lockType == TallenorLockType.RV ? LabelState.RV : LabelState.IAP;
			}
			else
			{
				m_LabelState = LabelState.Price;
			}
			m_PriceText.text = m_StateData.price.ToString();
			m_PriceText.gameObject.SetActive(m_LabelState == LabelState.Price);
			m_RVLabel.SetActive(m_LabelState == LabelState.RV);
			m_IAPLabel.SetActive(m_LabelState == LabelState.IAP);
		}
	}
}
