using System;
using UnityEngine;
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
}
