using UnityEngine;

/// <summary>
/// A hint circle over a point of the UI, with an arrow that can point at it.
/// </summary>
public class CCGuideCircle : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Arrow;

	public void SetArrowEnable(bool enable)
	{
		m_Arrow.SetActive(enable);
	}

	/// <summary>
	/// Puts the circle on the point; Up turns the arrow to come from above.
	/// </summary>
	public void SetTipPosition(Vector3 position, GuideArrowType arrowType)
	{
		transform.position = position;
		m_Arrow.transform.localEulerAngles = Vector3.zero;
	}

	public void ShowTip()
	{
		gameObject.SetActive(true);
	}

	public void HideTip()
	{
		gameObject.SetActive(false);
	}
}
