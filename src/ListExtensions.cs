using System.Collections.Generic;

public static class ListExtensions
{
	/// <summary>
	/// An item picked at random.
	/// </summary>
	public static T GetRandomItem<T>(this List<T> list)
	{
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
