using System;
using System.Collections;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The game's ads: reward videos that unlock items, and interstitials between scenes.
	/// </summary>
	public class TallenorAdsControl
	{
		[Inject]
		public IRewardedAds rewardedAds { get; set; }

		[Inject]
		public IInterstitialAds interstitialAds { get; set; }

		[Inject]
		public RequestRewardedAdsSignal requestRvSignal { get; set; }

		[Inject]
		public RewardedAdResultSignal rewardAdResultSignal { get; set; }

		public bool RVReady
		{
			get { return rewardedAds.IsAdReady(); }
		}

		/// <summary>
		/// Asks for a reward video under the item's key; the item hears the result for its key only.
		/// With no video ready nothing is shown and the item stays as it is.
		/// </summary>
		public void RequesetRV(ITallenorRVItem item)
		{
			if (!RVReady)
			{
				Debug.Log("AdsControl: no reward video ready for " + item.RVKey);
				return;
			}
			Action<bool, GameElementData> onResult = null;
			onResult = delegate(bool success, GameElementData data)
			{
				if (data.key != item.RVKey)
				{
					return;
				}
				rewardAdResultSignal.RemoveListener(onResult);
				item.OnRVResult(success);
			};
			rewardAdResultSignal.AddListener(onResult);
			requestRvSignal.Dispatch(new GameElementData(GameElementType.State, item.RVKey, 0));
		}

		/// <summary>
		/// Shows an interstitial when one is ready, then calls onClosed.
		/// </summary>
		public IEnumerator showInterstitial(Action onClosed = null)
		{
			if (interstitialAds.IsAdReady())
			{
				interstitialAds.Show();
			}
			if (onClosed != null)
			{
				onClosed();
			}
			yield break;
		}
	}
}
