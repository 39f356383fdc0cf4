using strange.extensions.signal.impl;

/// <summary>
/// The current spa step changed to the payload.
/// </summary>
public class SpaCategorySignal : Signal<SpaCategory>
{
}
