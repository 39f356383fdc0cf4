using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace ZenmeNia
{
	/// <summary>
	/// Binds a scene's own signals and data in the app context when the scene starts, and unbinds them
	/// when it ends. It must wake before the scene's views, which are injected from those bindings.
	/// </summary>
	public class TallenorSceneModuleBase : TallenorModuleBase
	{
		protected IInjectionBinder injectionBinder
		{
			get { return ((Context)Context.firstContext).injectionBinder; }
		}

		protected virtual void Awake()
		{
			InitSignals();
			InitDatas();
		}

		protected virtual void OnDestroy()
		{
			CleanSignals();
			CleanDatas();
		}

		protected virtual void InitSignals()
		{
		}

		protected virtual void CleanSignals()
		{
		}

		protected virtual void InitDatas()
		{
		}

		protected virtual void CleanDatas()
		{
		}

		protected void Bind<T>()
		{
			injectionBinder.Bind<T>().ToSingleton();
		}

		protected IInjectionBinding BindType<TKey, TValue>()
		{
			return injectionBinder.Bind<TKey>().To<TValue>().ToSingleton();
		}

		protected void Unbind<T>()
		{
			injectionBinder.Unbind<T>();
		}
	}
}
