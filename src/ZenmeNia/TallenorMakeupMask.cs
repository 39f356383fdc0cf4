using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Where on the canvas a paint kit may paint: the mask spans the whole canvas; white lets all through.
	/// </summary>
	public class TallenorMakeupMask
	{
		private Texture2D m_Mask;

		public TallenorMakeupMask(Texture2D mask)
		{
			m_Mask = TallenorMakeupPaintKit.Copy(mask);
		}

		internal float Cover(Vector2 uv)
		{
			return TallenorMakeupPaintKit.Cover(m_Mask, uv);
		}
	}
}
