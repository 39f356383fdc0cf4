// Stand-in for the TabTale publisher framework's GameView and Inject: a strange View with register and listener hooks.
using strange.extensions.mediation.impl;

namespace TabTale
{
	public class InjectAttribute : global::InjectAttribute { }

	// Registers once injected in Awake, and unregisters when destroyed.
	public class GameView : View
	{
		protected override void Awake()
		{
			base.Awake();
			OnRegister();
			AddListeners();
		}

		protected override void OnDestroy()
		{
			RemoveListeners();
			OnUnRegister();
			base.OnDestroy();
		}

		protected virtual void OnDisable() { }
		protected virtual void OnRegister() { }
		protected virtual void OnUnRegister() { }
		protected virtual void AddListeners() { }
		protected virtual void RemoveListeners() { }
	}
}
