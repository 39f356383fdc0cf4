using strange.extensions.signal.impl;

/// <summary>
/// A theme was picked: its cover index and whether it is locked.
/// </summary>
public class CSStartSelectedSingal : Signal<int, bool>
{
}
