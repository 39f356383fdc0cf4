/*
 * Strange signal type that carries one int argument to its listeners.
 */
using strange.extensions.signal.impl;
using UnityEngine;
public class HairSalonDyeAnimationSignal :  Signal<int>
{
}
