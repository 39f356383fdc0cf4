using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
	public static class TallenorSprite
	{
		/// <summary>
		/// Shows the sprite at the Resources path on the image, at its own size when asked.
		/// </summary>
		public static void SetSprite(Image image, string path, bool nativeSize = false)
		{
			image.sprite = Resources.Load<Sprite>(path);
			if (nativeSize)
			{
				image.SetNativeSize();
			}
		}
	}
}
