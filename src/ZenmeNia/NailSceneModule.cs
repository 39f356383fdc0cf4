/*
 * Scene module that adds NailHideStateGuideSingal to the base signal setup. It binds the signal in
 * InitSignals and unbinds it in CleanSignals, each after the base call. Data setup and cleanup
 * only defer to the base class.
 */
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using ZenmeNia;
using strange.extensions.signal.impl;
using strange.extensions.implicitBind.api;

namespace ZenmeNia
{
    public class NailSceneModule:TallenorSceneModuleBase
    {
        protected override void InitSignals ()
        {
            base.InitSignals ();
			this.Bind<NailHideStateGuideSingal> ();
        }

        protected override void CleanSignals ()
        {
            base.CleanSignals ();
			this.Unbind<NailHideStateGuideSingal> ();
        }

        protected override void InitDatas ()
        {
            base.InitDatas ();
        }

        protected override void CleanDatas ()
        {
            base.CleanDatas ();
        }
    }
}
