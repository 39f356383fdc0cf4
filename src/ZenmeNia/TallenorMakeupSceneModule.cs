/*
 * Binds the five makeup signals after the base signals and unbinds them before the base cleanup.
 * This way the base bindings exist for as long as these do.
 */
namespace ZenmeNia
{
	/// <summary>
	/// Binds the makeup signals while a makeup scene is open.
	/// </summary>
	public class TallenorMakeupSceneModule : TallenorSceneModuleBase
	{
		protected override void InitSignals()
		{
			base.InitSignals();
			Bind<TallenorMakeupCategoryBtnClickSignal>();
			Bind<TallenorMakeupItemBtnStartDragSignal>();
			Bind<TallenorMakeupPaintSignal>();
			Bind<TallenorMakeupPaintEndSignal>();
			Bind<MakeupClearSignal>();
		}

		protected override void CleanSignals()
		{
			Unbind<TallenorMakeupCategoryBtnClickSignal>();
			Unbind<TallenorMakeupItemBtnStartDragSignal>();
			Unbind<TallenorMakeupPaintSignal>();
			Unbind<TallenorMakeupPaintEndSignal>();
			Unbind<MakeupClearSignal>();
			base.CleanSignals();
		}
	}
}
