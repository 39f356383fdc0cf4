/*
 * Moves the cover-shoot camera between preset poses and adds an idle drift. A pose is the pair of
 * entries at the same index in the position and angle arrays, and photoBg is scaled by that index.
 * Start snaps to pose 0 and begins a looping drift coroutine. MoveIn stops that loop, tweens to
 * the requested pose and then restarts the drift, with a smaller amplitude for any pose other than
 * 0. m_MoveCoroutine holds the running drift so it can be stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;

public class CoverShootCameraControl : TabTale.GameView {

	[SerializeField] private Vector3[] m_CameraPos;
	[SerializeField] private Vector3[] m_CameraAngel;

	Coroutine m_MoveCoroutine = null;

	[SerializeField] private Transform photoBg;

	/// <summary>
	/// Amplitude factor for the drift: each step moves 0.2 times this value per axis, so 0.1 units
	/// at 0.5 and 0.05 at 0.25.
	/// </summary>
	[SerializeField] private float movescale = 0.5f;

	protected override void Start ()
	{
		base.Start ();

		setPos (0);
		m_MoveCoroutine = StartCoroutine(showCameraAni());
	}

	void Update()
	{
		Vector3 pos = transform.position;
	}

	/// <summary>
	/// Each cycle has six 3-second steps, and each step targets an offset from the current position
	/// rather than from a fixed origin. The offsets sum to zero on every axis (X and Z go
	/// +,-,-,+,+,-; Y goes 0,+,-,-,+,0). The cycle therefore returns near its start when each tween
	/// finishes before the next one begins.
	/// </summary>
	private IEnumerator showCameraAni()
	{
		while(true)
		{
			LeanTween.moveX(this.gameObject, this.transform.position.x + 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z + 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);

			LeanTween.moveX(this.gameObject, this.transform.position.x - 0.2f*movescale, 3f);
			LeanTween.moveY(this.gameObject, this.transform.position.y + 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z - 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);

			LeanTween.moveX(this.gameObject, this.transform.position.x - 0.2f*movescale, 3f);
			LeanTween.moveY(this.gameObject, this.transform.position.y - 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z - 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);

			LeanTween.moveX(this.gameObject, this.transform.position.x + 0.2f*movescale, 3f);
			LeanTween.moveY(this.gameObject, this.transform.position.y - 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z + 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);

			LeanTween.moveX(this.gameObject, this.transform.position.x + 0.2f*movescale, 3f);
			LeanTween.moveY(this.gameObject, this.transform.position.y + 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z + 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);

			LeanTween.moveX(this.gameObject, this.transform.position.x - 0.2f*movescale, 3f);
			LeanTween.moveZ(this.gameObject, this.transform.position.z - 0.2f*movescale, 3f);
			yield return new WaitForSeconds(3f);
		}
	}

	public void MoveIn(int index)
	{
		// Stops the drift loop before tweening to the new pose, so no further drift steps are
		// queued during the move.
		if (m_MoveCoroutine != null)
		{
			StopCoroutine(m_MoveCoroutine);
			m_MoveCoroutine = null;
		}

		StartCoroutine(MoveInAction(index));
	}

	private void setPos(int index)
	{
		this.transform.localPosition = m_CameraPos[index];
		this.transform.localEulerAngles = m_CameraAngel[index];
		// The background scale grows by 0.2 per index: index 0 gives 1.0 and index 2 gives 1.4.
		photoBg.localScale = Vector3.one * (1 + 0.2f * index);
	}

	private IEnumerator MoveInAction(int index)
	{
		if (index == 0)
		{
			movescale = 0.5f;
		}
		else
		{
			movescale = 0.25f;
		}

		// The move takes 0.8 seconds, or 1.2 seconds for index 1. The coroutine waits the same
		// time before restarting the drift.
		float time = 0.8f;
		if (index == 1)
		{
			time += 0.4f;
		}

		CCAction.Stop(gameObject);
		CCAction.MoveLocal(gameObject, m_CameraPos[index], time, LeanTweenType.easeInOutSine);
		CCAction.RotateTo(gameObject, m_CameraAngel[index], time, LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time);

		m_MoveCoroutine = StartCoroutine(showCameraAni());
		// The background scale is applied only after the move ends, so it jumps to its new size
		// instead of tweening.
		photoBg.localScale = Vector3.one * (1 + 0.2f * index);
	}
}
