using strange.extensions.signal.impl;

/// <summary>
/// Sent when the gold of a gold buy has reached the item, which then shows itself unlocked.
/// </summary>
public class ReleaseGoldLockSignal : Signal
{
}
