/*
 * Starts LeanTween tweens on a GameObject and returns the tween descriptor with its ease already
 * set, so a caller can chain more settings such as an on-complete callback. Each call adds a
 * separate tween. Stop cancels every tween on the object, including ones not started through this
 * class.
 */
using UnityEngine;

/// <summary>
/// Tween shortcuts: each moves, turns or scales an object over time with an ease; Stop cancels
/// every tween of the object.
/// </summary>
public static class CCAction
{
	public static void Stop(GameObject go)
	{
		LeanTween.cancel(go);
	}

	/// <summary>
	/// Move tweens the world position. MoveLocal and its X and Y forms tween the local position,
	/// and the single-axis forms leave the other coordinates free.
	/// </summary>
	public static LTDescr Move(GameObject go, Vector3 position, float time, LeanTweenType ease)
	{
		return LeanTween.move(go, position, time).setEase(ease);
	}

	public static LTDescr MoveLocal(GameObject go, Vector3 position, float time, LeanTweenType ease)
	{
		return LeanTween.moveLocal(go, position, time).setEase(ease);
	}

	public static LTDescr MoveLocalX(GameObject go, float x, float time, LeanTweenType ease)
	{
		return LeanTween.moveLocalX(go, x, time).setEase(ease);
	}

	public static LTDescr MoveLocalY(GameObject go, float y, float time, LeanTweenType ease)
	{
		return LeanTween.moveLocalY(go, y, time).setEase(ease);
	}

	/// <summary>
	/// Tweens the local euler angles, through rotateLocal.
	/// </summary>
	public static LTDescr RotateTo(GameObject go, Vector3 eulerAngles, float time, LeanTweenType ease)
	{
		return LeanTween.rotateLocal(go, eulerAngles, time).setEase(ease);
	}

	public static LTDescr RotateToX(GameObject go, float x, float time, LeanTweenType ease)
	{
		return LeanTween.rotateX(go, x, time).setEase(ease);
	}

	/// <summary>
	/// Takes no ease, so the tween keeps LeanTween's default ease unless the caller sets one on the
	/// result.
	/// </summary>
	public static LTDescr RotateToY(GameObject go, float y, float time)
	{
		return LeanTween.rotateY(go, y, time);
	}

	public static LTDescr ScaleTo(GameObject go, Vector3 scale, float time, LeanTweenType ease)
	{
		return LeanTween.scale(go, scale, time).setEase(ease);
	}
}
