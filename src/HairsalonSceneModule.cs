/*
 * Registers the hair salon's signal types when the scene module starts and removes them on
 * cleanup. The Bind and Unbind lists name the same nine types and must stay matched.
 */
using ZenmeNia;

public class HairsalonSceneModule : TallenorSceneModuleBase
{
    protected override void InitSignals()
    {
        base.InitSignals();
        Bind<HairSalonClearWaterSignal>();
        Bind<HairSalonStepFinish>();
        Bind<HairSalonToNextStepSignal>();
        Bind<HairSalonToggleChangeSignal>();
        Bind<HairSalonPlayCompletePSSignal>();
        Bind<HairSalonDyeAnimationSignal>();
        Bind<HairSalonDyeWaterClearSignal>();
        Bind<HairSalonBacteriaCombResetSignal>();
        Bind<HairSalonPutdownHairSignal>();
    }

    protected override void CleanSignals()
    {
        base.CleanSignals();
        Unbind<HairSalonClearWaterSignal>();
        Unbind<HairSalonStepFinish>();
        Unbind<HairSalonToNextStepSignal>();
        Unbind<HairSalonToggleChangeSignal>();
        Unbind<HairSalonPlayCompletePSSignal>();
        Unbind<HairSalonDyeAnimationSignal>();
        Unbind<HairSalonDyeWaterClearSignal>();
        Unbind<HairSalonBacteriaCombResetSignal>();
        Unbind<HairSalonPutdownHairSignal>();
    }

    /// <summary>
    /// Data setup and cleanup add nothing beyond the base module.
    /// </summary>
    protected override void InitDatas()
    {
        base.InitDatas();
    }

    protected override void CleanDatas()
    {
        base.CleanDatas();
    }
}
