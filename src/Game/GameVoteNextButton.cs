/*
 * Shows the button by scaling it from zero to full size with an overshooting ease, then loops a
 * 10% grow-and-shrink pulse; pressing stops the pulse and releasing restarts it.
 */
using ZenmeNia;
using UnityEngine;

namespace Game
{
	public class GameVoteNextButton : TallenorUINormalButton
	{
		[SerializeField]
		private bool m_PlayPingpong;

		protected override void Start()
		{
			base.Start();
			if (m_PlayPingpong)
			{
				PlayPingpong();
			}
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
			base.transform.localScale = Vector3.zero;
			LeanTween.scale(base.gameObject, Vector3.one * 1f, 1f).setEase(LeanTweenType.easeOutBack).setOnComplete(PlayPingpong);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public void PlayPingpong()
		{
			// Resetting scale before cancelling makes an interrupted tween restart the pulse from
			// normal size, not a partly scaled one.
			base.transform.localScale = Vector3.one;
			LeanTween.cancel(base.gameObject);
			LeanTween.scale(base.gameObject, Vector3.one * 1.1f, 1f).setLoopPingPong();
		}

		protected override void OnButtonPress(bool press)
		{
			base.OnButtonPress(press);
			// Runs on both press and release, so the button holds still while held down.
			LeanTween.cancel(base.gameObject);
			if (!press)
			{
				PlayPingpong();
			}
		}
	}
}
