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
			return ((Context)firstContext).injectionBinder.GetInstance<T>();
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			injectionBinder.Bind<TallenorMainController>().ToValue(contextView.GetComponent<TallenorMainController>());
			injectionBinder.Bind<IModalityManager>().ToValue(new ModalityManager(TallenorMainController.Canvas_UI.transform));
			injectionBinder.Bind<TallenorUIButtonClickSignal>().ToSingleton();
			injectionBinder.Bind<TallenorPopupClosedSignal>().ToSingleton();
			injectionBinder.Bind<GameRecordStateModel>().ToSingleton();
			injectionBinder.Bind<TallenorGlobalRecordModel>().ToSingleton();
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
			injectionBinder.Bind<TallenorDressupCategoryBtnClickSignal>().ToSingleton();
			injectionBinder.Bind<TallenorDressupItemBtnClickSignal>().ToSingleton();
		}
	}
}
