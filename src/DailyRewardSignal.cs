/*
 * Declares the StrangeIoC signals the daily reward views use, each with its payload types: day and
 * availability, day, highlight toggle, anchor and amount, and amount with a last-coin flag.
 */
using strange.extensions.signal.impl;
using UnityEngine;


public class DailyProgressSignal : Signal<int, bool>
{

}


public class DailyProgressStateUpdateSignal : Signal<int>
{

}


public class ControlRewardItem : Signal<bool>
{

}

public class GenerCoinGroundSignal : Signal<Transform, int>
{

}

public class GoldUpdateSignal : Signal<int,bool>
{

}
