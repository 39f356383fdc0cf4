/*
 * Animates the VS badge: Init hides it at zero scale, Show pops it from 3x down to 1x with a
 * sound, and Hide calls CCAction.Stop on it before shrinking it to zero.
 */
using UnityEngine;

public class GameVoteVS : MonoBehaviour
{
	public void Show()
	{
		transform.localScale = Vector3.one*3f;
		CCAction.ScaleTo (gameObject, Vector3.one, 0.3f, LeanTweenType.easeOutBack);
		ZenmeNia.TallenorAudio.PlaySound (Game.TallenorAudioID.Contest_VS_In);
	}

	public void Hide()
	{
		CCAction.Stop (gameObject);
		CCAction.ScaleTo (gameObject, Vector3.zero, 0.3f, LeanTweenType.easeInBack);
	}

	public void Init()
	{
		transform.localScale = Vector3.zero;
	}
}
