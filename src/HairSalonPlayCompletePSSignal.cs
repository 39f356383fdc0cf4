/*
 * Strange signal type that carries one HairsalonCategory argument.
 */
using strange.extensions.signal.impl;
using UnityEngine;
public class HairSalonPlayCompletePSSignal :  Signal<HairsalonCategory>
{
}
