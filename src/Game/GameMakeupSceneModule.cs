/*
 * Binds ITallenorMakeupData to GameMakeupData across contexts when signals are set up and unbinds
 * it before the base cleanup; data setup and cleanup only defer to the base module.
 */
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Scene module that makes GameMakeupData the ITallenorMakeupData implementation.
    /// </summary>
    public class GameMakeupSceneModule : TallenorMakeupSceneModule
    {
        protected override void InitSignals()
        {
            base.InitSignals();
            BindType<ITallenorMakeupData, GameMakeupData>().CrossContext();
        }
        protected override void CleanSignals()
        {
            Unbind<ITallenorMakeupData>();
            base.CleanSignals();
        }

        protected override void InitDatas()
        {
            base.InitDatas();
        }

        protected override void CleanDatas()
        {
            base.CleanDatas();
        }
    }
}
