/*
 * Each setter copies the current position, swaps in one component and assigns the whole vector
 * back. This is needed because a Transform position is a struct property whose fields cannot be
 * set in place.
 */
using UnityEngine;

/// <summary>
/// Transform shortcuts that change one coordinate and keep the others.
/// </summary>
public static class CCPosition
{
	public static void SetLocal_X(this Transform trans, float x)
	{
		Vector3 p = trans.localPosition;
		trans.localPosition = new Vector3(x, p.y, p.z);
	}

	public static void SetLocal_Y(this Transform trans, float y)
	{
		Vector3 p = trans.localPosition;
		trans.localPosition = new Vector3(p.x, y, p.z);
	}

	public static void Set_X(this Transform trans, float x)
	{
		Vector3 p = trans.position;
		trans.position = new Vector3(x, p.y, p.z);
	}

	public static void Set_Y(this Transform trans, float y)
	{
		Vector3 p = trans.position;
		trans.position = new Vector3(p.x, y, p.z);
	}

	public static void AddLocal(this Transform trans, Vector3 offset)
	{
		// The offset is in the parent's space, because it is added to localPosition.
		trans.localPosition += offset;
	}
}
