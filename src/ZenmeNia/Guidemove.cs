using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A hand on the UI canvas that stays over a point of the 3-D scene (a bone of a character).
	/// </summary>
	public class Guidemove : MonoBehaviour
	{
		public Transform followTrans;
		public Canvas canvas;

		private void LateUpdate()
		{
			if (followTrans == null || canvas == null || Camera.main == null)
			{
				return;
			}
			Vector3 screen = Camera.main.WorldToScreenPoint(followTrans.position);
			Vector3 world = canvas.worldCamera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
			transform.position = new Vector3(world.x, world.y, transform.position.z);
		}
	}
}
