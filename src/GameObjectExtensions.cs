using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// The components of the object's own children, not the object's nor its grandchildren.
	/// </summary>
	public static T[] GetComponentsInImmediateChildren<T>(this GameObject go) where T : Component
	{
		List<T> result = new List<T>();
		foreach (Transform child in go.transform)
		{
			T component = child.GetComponent<T>();
			if (component != null)
			{
				result.Add(component);
			}
		}
		return result.ToArray();
	}

	public static T GetOrAddComponent<T>(this GameObject go) where T : Component
	{
		return ZenmeNia.TallenorLoad.GetOrAddComponent<T>(go);
	}
}
