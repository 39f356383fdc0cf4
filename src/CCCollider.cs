using UnityEngine;

/// <summary>
/// Touch tests against one collider.
/// </summary>
public static class CCCollider
{
	public static bool IsTouchCollider(Camera camera, Collider collider)
	{
		return IsTouchCollider(camera, collider, Input.mousePosition);
	}

	/// <summary>
	/// True when the screen point, seen through the camera, falls on the collider.
	/// </summary>
	public static bool IsTouchCollider(Camera camera, Collider collider, Vector3 screenPos)
	{
		RaycastHit hit;
		return collider != null && collider.Raycast(camera.ScreenPointToRay(screenPos), out hit, camera.farClipPlane);
	}
}
