/*
 * A Strange signal type that carries no arguments when dispatched.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using ZenmeNia;

public class HairSalonClearWaterSignal : Signal
{

}
