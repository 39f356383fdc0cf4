using strange.extensions.signal.impl;
using ZenmeNia;

/// <summary>
/// Sent on each move of the clear tool over the face area of its category.
/// </summary>
public class MakeupClearSignal : Signal<TallenorMakeupCategory>
{
}
