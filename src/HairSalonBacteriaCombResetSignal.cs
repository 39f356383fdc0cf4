/*
 * Payload-free strange signal type, dispatched and listened to by name.
 */
using strange.extensions.signal.impl;
using UnityEngine;
public class HairSalonBacteriaCombResetSignal : Signal
{
}
