/*
 * Strange signal type that carries one HairsalonCategory argument.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class HairSalonToNextStepSignal : Signal<HairsalonCategory>
{
}
