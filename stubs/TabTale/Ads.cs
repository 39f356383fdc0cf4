// Stand-in for the TabTale publisher framework's ads (rewarded videos, interstitials): never ready unless a test says so.
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace TabTale
{
	public enum GameElementType { State }

	public class GameElementData
	{
		public GameElementType type;
		public string key;
		public int value;

		public GameElementData(GameElementType type, string key, int value)
		{
			this.type = type;
			this.key = key;
			this.value = value;
		}
	}

	public interface IRewardedAds
	{
		bool IsAdReady();
	}

	public interface IInterstitialAds
	{
		bool IsAdReady();
		void Show();
	}

	public class RequestRewardedAdsSignal : Signal<GameElementData> { }
	public class RewardedAdResultSignal : Signal<bool, GameElementData> { }
	public class UpdateRvStatusSignal : Signal { }

	// The ad network: nothing is ready until a test sets Ready.
	public class AdsService : IRewardedAds, IInterstitialAds
	{
		public static bool Ready { get; set; }

		static AdsService() { EngineLoop.Resetting += () => Ready = false; }

		public bool IsAdReady()
		{
			Debug.Log("Ads: ready? " + Ready);
			return Ready;
		}

		public void Show() { Debug.Log("Ads: show interstitial"); }
	}

	// Shows the requested rewarded video; it is watched to the end when one is ready.
	public class ShowRewardedAdsCommand : Command
	{
		[Inject] public GameElementData data { get; set; }
		[Inject] public RewardedAdResultSignal resultSignal { get; set; }

		public override void Execute()
		{
			Debug.Log("Ads: show rewarded video " + data.key);
			resultSignal.Dispatch(AdsService.Ready, data);
		}
	}
}
