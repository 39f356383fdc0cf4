/// <summary>
/// The walk state of a map walker; the walker keeps it as a public field only.
/// </summary>
public enum MapWalkStatus
{
}
