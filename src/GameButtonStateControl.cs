/*
 * Drives a lockable shop button that can be bought with gold. A locked button goes to the unlock
 * path. An unlocked, unpurchased one is bought if the player has enough gold. The release effect
 * plays after the gold-lock release signal arrives, or straight away when the temporary-unlock
 * callback fires.
 */
using System;
using Game;
using UnityEngine;

public class GameButtonStateControl : ZenmeNia.TallenorLockableStateControl
{
	/// <summary>
	/// Invoked at the end of PlayReleasedEffect; the empty default delegate lets it be called with
	/// no subscriber.
	/// </summary>
	public Action OnReleased = delegate
	{
	};

	[Inject]
	public ReleaseGoldLockSignal releaseGoldLockSignal { get; set; }

	[Inject]
	public GoldBuySignal goldBuySignal { get; set; }

	[SerializeField]
	private Transform m_GoldTrans;

	public Transform GetGoldTrans()
	{
		return m_GoldTrans;
	}

	public int GetPrice()
	{
		return m_StateData.price;
	}

	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		// Also drops a listener still pending from Work, so AfterGoldMoveAnim is not left
		// subscribed.
		releaseGoldLockSignal.RemoveListener(AfterGoldMoveAnim);
	}

	public override void InitState(ZenmeNia.TallenorLockableItemData stateData, ZenmeNia.ITallenorLockStateModel dataModel)
	{
		base.InitState(stateData, dataModel);
		// On a temporary unlock the item is purchased and the effect plays at once, with no gold
		// signal involved.
		onTempUnlocked = delegate
		{
			OnItemRvReleased();
		};
	}

	public void Work()
	{
		if (IsLocked)
		{
			TryUnlock();
		}
		else if (!IsPurchased)
		{
			// With price 100 and GoldNum 80, the popup shows and nothing is subscribed, dispatched
			// or purchased.
			if (CharacterProfileData.Instance.GoldNum < m_StateData.price)
			{
				ZenmeNia.TallenorMainController.ShowPopup("NeedBuyGoldPopup", TabTale.IModalMaskType.NonMasked);
				return;
			}
			// The listener is attached before Dispatch, so a release raised during the dispatch
			// still reaches AfterGoldMoveAnim.
			releaseGoldLockSignal.AddListener(AfterGoldMoveAnim);
			goldBuySignal.Dispatch(this);
			Purchase();
		}
	}

	private void OnItemRvReleased()
	{
		Purchase();
		PlayReleasedEffect();
	}

	public override bool Purchase()
	{
		// Only an item whose label shows a price is bought; otherwise false returns and the model
		// is untouched.
		if (m_LabelState != ZenmeNia.TallenorLockableStateControl.LabelState.Price)
		{
			return false;
		}
		m_StateModel.PurchaseItem(m_StateData.itemId);
		GameCenterData.Instance.SetShopaholicAchievements(m_StateData.itemId);
		return true;
	}

	private void AfterGoldMoveAnim()
	{
		// Unsubscribes first, so that later dispatches of the same signal do not replay this
		// effect.
		releaseGoldLockSignal.RemoveListener(AfterGoldMoveAnim);
		PlayReleasedEffect();
	}

	private void PlayReleasedEffect()
	{
		UpdateState();
		ZenmeNia.TallenorLoad.Instantiate("particle_getfree", base.transform, ZenmeNia.TallenorLoad.TransStayOption.Local);
		ZenmeNia.TallenorAudio.PlaySound(Game.TallenorAudioID.Button_Click_07, false);
		OnReleased();
	}
}
