using UnityEngine;

/// <summary>
/// Transform shortcuts that act on the whole hierarchy under it.
/// </summary>
public static class TransformExtensions
{
	public static void SetSelfAndChildLayer(this Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		foreach (Transform child in trans)
		{
			child.SetSelfAndChildLayer(layer);
		}
	}

	public static void RemoveAllChildren(this Transform trans)
	{
		foreach (Transform child in trans)
		{
			Object.Destroy(child.gameObject);
		}
	}
}
