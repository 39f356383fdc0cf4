using System;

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
}
