using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The guide's hand ("UI_Guide"): it taps on a point, or slides from one point to another.
	/// </summary>
	public class CCGuideManager : MonoBehaviour
	{
		private const string GuidePrefab = "UI_Guide";
		private const float TapTime = 0.4f;
		private const float SlideTime = 1f;

		public static CCGuideManager Create(Transform parent)
		{
			return TallenorLoad.Instantiate<CCGuideManager>(GuidePrefab, parent);
		}

		/// <summary>
		/// The hand taps on the point, again and again.
		/// </summary>
		public void ShowHandClick(Vector3 position)
		{
			Show(position, 1f);
			LeanTween.scale(gameObject, Vector3.one * 0.8f, TapTime).setLoopPingPong();
		}

		public void HideHandClick()
		{
			Hide();
		}

		public void ShowTouch(Vector3 position)
		{
			ShowHandClick(position);
		}

		/// <summary>
		/// The same tap with the hand turned the other way.
		/// </summary>
		public void ShowMirrorTouch(Vector3 position)
		{
			Show(position, -1f);
			LeanTween.scale(gameObject, new Vector3(-0.8f, 0.8f, 0.8f), TapTime).setLoopPingPong();
		}

		/// <summary>
		/// The hand slides from the start to the end, again and again.
		/// </summary>
		public void ShowFinger(Vector3 start, Vector3 end)
		{
			Show(start, 1f);
			LeanTween.move(gameObject, end, SlideTime).setLoopClamp();
		}

		public void Hide()
		{
			LeanTween.cancel(gameObject);
			gameObject.SetActive(false);
		}

		private void Show(Vector3 position, float side)
		{
			LeanTween.cancel(gameObject);
			gameObject.SetActive(true);
			transform.position = position;
			transform.localScale = new Vector3(side, 1f, 1f);
		}
	}
}
