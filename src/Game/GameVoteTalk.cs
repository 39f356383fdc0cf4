/*
 * Plays a one-shot speech bubble. The object slides up from local y -350 to -52 in 0.35 s, and the
 * dialog pops to full scale with a click sound; the pop runs inside the m_ShowTime hold. It then
 * shrinks over 0.3 s and the object slides back to -350, so the default m_ShowTime of 1 gives a
 * 2.0 s sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game
{
	public class GameVoteTalk : MonoBehaviour
	{
		[SerializeField] GameObject m_dialog;
		[SerializeField] float m_ShowTime = 1f;

		public void InitSize()
		{
			StartCoroutine (ShowDialog ());
		}

		public IEnumerator ShowDialog()
		{
			m_dialog.transform.localScale = Vector3.zero;
			CCPosition.SetLocal_Y (transform, -350f);
			CCAction.MoveLocalY (gameObject, -52f, 0.35f, LeanTweenType.easeOutQuad);

			yield return new WaitForSeconds (0.35f);

			ZenmeNia.TallenorAudio.PlaySound (TallenorAudioID.Button_Click_01);
			CCAction.ScaleTo (m_dialog, Vector3.one, 0.3f, LeanTweenType.easeOutBack);

			yield return new WaitForSeconds (m_ShowTime);
			
			CCAction.ScaleTo (m_dialog, Vector3.zero, 0.3f, LeanTweenType.easeInBack);

			yield return new WaitForSeconds (0.3f);

			CCAction.MoveLocalY (gameObject, -350f, 0.35f, LeanTweenType.linear);

			yield return new WaitForSeconds (0.35f);
		}
	}
}
