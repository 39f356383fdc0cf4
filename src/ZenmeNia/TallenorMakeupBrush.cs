using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The shape a paint kit stamps, Size pixels of the canvas; a stroke stamps it at most
	/// PointMaxSpacing apart (half its size when that is not set).
	/// </summary>
	public class TallenorMakeupBrush
	{
		private Texture2D m_Shape;

		public Vector2 Size { get; set; }
		public Vector2 PointMaxSpacing { get; set; }

		public TallenorMakeupBrush(Texture2D shape)
		{
			m_Shape = TallenorMakeupPaintKit.Copy(shape);
			Size = new Vector2(shape.width, shape.height);
		}

		public void SetSize(int size)
		{
			Size = new Vector2(size, size);
		}

		internal float Cover(Vector2 uv)
		{
			return TallenorMakeupPaintKit.Cover(m_Shape, uv);
		}
	}
}
