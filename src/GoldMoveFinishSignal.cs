using strange.extensions.signal.impl;

/// <summary>
/// Flying coins (false) or fans (true) have reached their counter, with the amount they bring.
/// </summary>
public class GoldMoveFinishSignal : Signal<int, bool>
{
}
