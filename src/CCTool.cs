using System;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// Small helpers.
/// </summary>
public static class CCTool
{
	/// <summary>
	/// Now, as whole seconds since 1970-01-01 in local time, the form the time records keep.
	/// </summary>
	public static string RecordCurTime()
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		return ((long)(DateTime.Now - startTime).TotalSeconds).ToString();
	}

	/// <summary>
	/// True or false, each half the time.
	/// </summary>
	public static bool RandomBool
	{
		get { return UnityEngine.Random.Range(0, 2) == 0; }
	}

	/// <summary>
	/// The point on the UI canvas under a screen position.
	/// </summary>
	public static Vector3 GetScreenToUIWorldPos(Vector3 screenPos)
	{
		Vector3 pos = TallenorMainController.UICamera.ScreenToWorldPoint(screenPos);
		pos.z = TallenorMainController.Canvas_UI.transform.position.z;
		return pos;
	}

	/// <summary>
	/// The point on the UI canvas over a point of the 3-D scene.
	/// </summary>
	public static Vector3 GetSceneToUIWorldPos(Vector3 scenePos)
	{
		return GetScreenToUIWorldPos(Camera.main.WorldToScreenPoint(scenePos));
	}

	/// <summary>
	/// The screen position of a point on the UI canvas.
	/// </summary>
	public static Vector3 GetUIToScreenPos(this Vector3 uiPos)
	{
		return TallenorMainController.UICamera.WorldToScreenPoint(uiPos);
	}

	public static void SetImageAlpha(Image image, float alpha)
	{
		image.SetAlpha(alpha);
	}

	public static Sprite TextureToSprite(Texture2D texture)
	{
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Now, as digits that sort in time order, for file names.
	/// </summary>
	public static string GetTime()
	{
		return DateTime.Now.ToString("yyyyMMddHHmmssfff");
	}

	/// <summary>
	/// How long the named clip of the object's legacy animation lasts.
	/// </summary>
	public static float GetAnimLength(GameObject go, string clipName)
	{
		return go.GetComponent<Animation>().GetClip(clipName).length;
	}
}
