using System.Collections.Generic;
using System.Linq;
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

	/// <summary>
	/// Where the screen point, seen through the main camera, falls on the collider; a hit with no
	/// collider when it misses.
	/// </summary>
	public static RaycastHit GetColliderHit(Collider collider, Vector3 screenPos)
	{
		RaycastHit hit;
		collider.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, Camera.main.farClipPlane);
		return hit;
	}

	/// <summary>
	/// True when the screen point, seen through the main camera, falls on the collider.
	/// </summary>
	public static bool GetHitEnable(this Collider collider, Vector3 screenPos)
	{
		return IsTouchCollider(Camera.main, collider, screenPos);
	}

	public static bool GetHitEnable(this Collider collider, Vector3 screenPos, Camera camera)
	{
		return IsTouchCollider(camera, collider, screenPos);
	}

	/// <summary>
	/// True when the point of the UI canvas lies over the collider, as the UI camera sees it.
	/// </summary>
	public static bool IsTouchUICollider(this Collider collider, Vector3 uiPos)
	{
		return IsTouchCollider(ZenmeNia.TallenorMainController.UICamera, collider, uiPos.GetUIToScreenPos());
	}

	/// <summary>
	/// The T of every collider under the screen point, nearest first.
	/// </summary>
	public static List<T> GetComponents<T>(Camera camera, Vector3 screenPos) where T : Component
	{
		return Physics.RaycastAll(camera.ScreenPointToRay(screenPos)).Select(h => h.collider.GetComponent<T>()).Where(c => c != null).ToList();
	}
}
