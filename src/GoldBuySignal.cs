using strange.extensions.signal.impl;

/// <summary>
/// Sent when an item is bought with gold; its listener takes the gold and flies it to the button.
/// </summary>
public class GoldBuySignal : Signal<GameButtonStateControl>
{
}
