/*
 * Parameterless signal bound and unbound by NailSceneModule.
 */
using UnityEngine;

public class NailHideStateGuideSingal : strange.extensions.signal.impl.Signal
{

}
