/// <summary>
/// The blow-dry animation's two requests: start (then loop) and end.
/// </summary>
public enum HailsalonAnimationType
{
    Start,
    End,
}
