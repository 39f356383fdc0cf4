/*
 * StrangeIoC context for the app. mapBindings registers the shared models, signals, services and
 * signal-to-command links. GetInstance lets plain classes, such as CharacterProfileData.Instance
 * and the dress-up panel, resolve these from the context. Types bound with ToSingleton are built
 * once and shared by every injection and every GetInstance call.
 */
using Game;
using strange.extensions.context.impl;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The app context: it binds the app-wide models, signals and services, and gives them to code
	/// that is not injected.
	/// </summary>
	public class TallenorRoot : MVCSContext
	{
		public TallenorRoot(TallenorMainController view) : base(view)
		{
		}

		public static T GetInstance<T>()
		{
			// Always resolves from firstContext, the first context created. It throws before that
			// context exists and ignores any later context.
			return ((Context)firstContext).injectionBinder.GetInstance<T>();
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			// Binds the existing controller component on the context view, so injections get that
			// component rather than a new one.
			injectionBinder.Bind<TallenorMainController>().ToValue(contextView.GetComponent<TallenorMainController>());
			// Reads TallenorMainController.Canvas_UI, so that field must be set before this
			// context maps its bindings.
			injectionBinder.Bind<IModalityManager>().ToValue(new ModalityManager(TallenorMainController.Canvas_UI.transform));
			injectionBinder.Bind<TallenorUIButtonClickSignal>().ToSingleton();
			injectionBinder.Bind<TallenorPopupClosedSignal>().ToSingleton();
			injectionBinder.Bind<GameRecordStateModel>().ToSingleton();
			injectionBinder.Bind<TallenorGlobalRecordModel>().ToSingleton();
			// The profile is a singleton, so CharacterProfileData.Instance and every counter read
			// and save the same gold and fans.
			injectionBinder.Bind<CharacterProfileData>().ToSingleton();
			injectionBinder.Bind<GameGlobalData>().ToSingleton();
			injectionBinder.Bind<TallenorAssetControl>().ToSingleton();
			injectionBinder.Bind<TallenorRoleControl>().ToSingleton();
			injectionBinder.Bind<TallenorDressupData>().ToSingleton();
			injectionBinder.Bind<TapGestureSignal>().ToSingleton();
			injectionBinder.Bind<DragGestureSignal>().ToSingleton();
			injectionBinder.Bind<PinchGestureSignal>().ToSingleton();
			injectionBinder.Bind<DownEventSignal>().ToSingleton();
			injectionBinder.Bind<CameraFinishSignal>().ToSingleton();
			injectionBinder.Bind<NeedCameraSignal>().ToSingleton();
			// The dress-up panel resolves these click signals through GetInstance. Because they
			// are singletons, a button's dispatch reaches the panel's listener.
			injectionBinder.Bind<TallenorDressupCategoryBtnClickSignal>().ToSingleton();
			injectionBinder.Bind<TallenorDressupItemBtnClickSignal>().ToSingleton();
			injectionBinder.Bind<IBillingService>().To<BillingService>().ToSingleton();
			injectionBinder.Bind<IRewardedAds>().To<AdsService>().ToSingleton();
			injectionBinder.Bind<IInterstitialAds>().To<AdsService>().ToSingleton();
			injectionBinder.Bind<RequestRewardedAdsSignal>().ToSingleton();
			injectionBinder.Bind<RewardedAdResultSignal>().ToSingleton();
			injectionBinder.Bind<UpdateRvStatusSignal>().ToSingleton();
			// With a command binding, each dispatch of this signal runs a new
			// ShowRewardedAdsCommand.
			commandBinder.Bind<RequestRewardedAdsSignal>().To<ShowRewardedAdsCommand>();
			injectionBinder.Bind<TallenorAdsControl>().ToSingleton();
			injectionBinder.Bind<TallenorStoreUpdateStateSignal>().ToSingleton();
			injectionBinder.Bind<TallenorDressStateModel>().ToSingleton();
			injectionBinder.Bind<NailStateModel>().ToSingleton();
			injectionBinder.Bind<GoldBuySignal>().ToSingleton();
			injectionBinder.Bind<ReleaseGoldLockSignal>().ToSingleton();
			commandBinder.Bind<GoldBuySignal>().To<GoldBuyCommand>();
			injectionBinder.Bind<GameCenterRecordModel>().ToSingleton();
			injectionBinder.Bind<ISocialService>().To<SocialService>().ToSingleton();
			injectionBinder.Bind<NetworkCheck>().ToSingleton();
			injectionBinder.Bind<LeaderboardConfigModel>().ToSingleton();
			injectionBinder.Bind<AchievementsConfigModel>().ToSingleton();
			injectionBinder.Bind<RequestShowLeaderboardSignal>().ToSingleton();
			injectionBinder.Bind<RequestShowAchievementsSignal>().ToSingleton();
			injectionBinder.Bind<RequestLocalNotificationSignal>().ToSingleton();
			commandBinder.Bind<RequestLocalNotificationSignal>().To<RequestLocalNotificaitonWithOtherCommand>();
			injectionBinder.Bind<DailyProgressSignal>().ToSingleton();
			injectionBinder.Bind<DailyProgressStateUpdateSignal>().ToSingleton();
			injectionBinder.Bind<ControlRewardItem>().ToSingleton();
			injectionBinder.Bind<GenerCoinGroundSignal>().ToSingleton();
			injectionBinder.Bind<GoldUpdateSignal>().ToSingleton();
			// The rank view gets GameContestData by injection. As a singleton, it is the same
			// instance the rest of the app injects.
			injectionBinder.Bind<GameContestData>().ToSingleton();
			injectionBinder.Bind<GameNoteMiniGameData>().ToSingleton();
			injectionBinder.Bind<TShowSendScoreSignal>().ToSingleton();
			injectionBinder.Bind<TShowCameraEffectSignal>().ToSingleton();
			// The counters' star signals: one GenerateStarSingal dispatch reaches every counter,
			// and each counter filters by its fans flag. Each finish dispatch carries the amount
			// and that flag.
			injectionBinder.Bind<GoldMoveFinishSignal>().ToSingleton();
			injectionBinder.Bind<PartyVoteAddSignal>().ToSingleton();
			injectionBinder.Bind<GenerateStarSingal>().ToSingleton();
			injectionBinder.Bind<DestoryStarSingal>().ToSingleton();
			injectionBinder.Bind<IRateUsService>().To<RateUsService>().ToSingleton();
			commandBinder.Bind<SaveImageSignal>().To<SaveImageCommand>();
			injectionBinder.Bind<CSCoverShowSingal>().ToSingleton();
			injectionBinder.Bind<CSStartSelectedSingal>().ToSingleton();
			injectionBinder.Bind<SpaCategorySignal>().ToSingleton();
			injectionBinder.Bind<SpaNextSignal>().ToSingleton();
		}
	}
}
