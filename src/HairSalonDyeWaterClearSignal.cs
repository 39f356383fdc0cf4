using strange.extensions.signal.impl;
using UnityEngine;
/// <summary>
/// Strange signal type that carries one int argument to its listeners.
/// </summary>
public class HairSalonDyeWaterClearSignal :  Signal<int>
{
}
