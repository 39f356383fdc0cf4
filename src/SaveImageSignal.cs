using System;
using strange.extensions.signal.impl;

/// <summary>
/// Asks for the picture saved at the path to go to the photo album; the callback is told whether it
/// went.
/// </summary>
public class SaveImageSignal : Signal<string, Action<bool>>
{
}
