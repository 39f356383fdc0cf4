using strange.extensions.signal.impl;

/// <summary>
/// Shows (true) or hides (false) the chosen cover on the stage, around the cover photo.
/// </summary>
public class CSCoverShowSingal : Signal<bool>
{
}
