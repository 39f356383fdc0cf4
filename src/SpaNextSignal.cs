using strange.extensions.signal.impl;

/// <summary>
/// A spa step is done on the current girl; the payload is the finished step.
/// </summary>
public class SpaNextSignal : Signal<SpaCategory>
{
}
