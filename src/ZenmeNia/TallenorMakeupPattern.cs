using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The colours a paint kit paints with: the pattern spans the whole canvas (CanvasArea, so the
	/// brush uncovers it) or each brush stamp (BrushArea).
	/// </summary>
	public class TallenorMakeupPattern
	{
		public enum FillMode
		{
			CanvasArea,
			BrushArea
		}

		private Texture2D m_Pattern;
		private FillMode m_Mode;

		public TallenorMakeupPattern(Texture2D pattern, FillMode mode)
		{
			m_Pattern = TallenorMakeupPaintKit.Copy(pattern);
			m_Mode = mode;
		}

		internal Color GetColor(Vector2 canvasUV, Vector2 brushUV)
		{
			Vector2 uv = m_Mode == FillMode.CanvasArea ? canvasUV : brushUV;
			return TallenorMakeupPaintKit.Sample(m_Pattern, uv.x, uv.y);
		}
	}
}
