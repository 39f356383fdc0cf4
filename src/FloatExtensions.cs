public static class FloatExtensions
{
	/// <summary>
	/// False for NaN and the infinities.
	/// </summary>
	public static bool IsNumber(this float value)
	{
		return !float.IsNaN(value) && !float.IsInfinity(value);
	}
}
