/*
 * Strange signal type that carries an int and a bool argument.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class HairSalonToggleChangeSignal : Signal<int, bool>
{
}
