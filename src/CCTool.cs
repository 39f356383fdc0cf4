using System;
using UnityEngine;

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
	/// The length of the clip of the object's Animation.
	/// </summary>
	public static float GetAnimLength(GameObject go, string clipName)
	{
		return go.GetComponent<Animation>().GetClip(clipName).length;
	}
}
