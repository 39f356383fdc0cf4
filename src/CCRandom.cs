using UnityEngine;

/// <summary>
/// Random picks.
/// </summary>
public static class CCRandom
{
	public static bool Bool
	{
		get { return Random.Range(0, 2) == 0; }
	}

	/// <summary>
	/// From min up to, not including, max.
	/// </summary>
	public static int Range(int min, int max)
	{
		return Random.Range(min, max);
	}
}
