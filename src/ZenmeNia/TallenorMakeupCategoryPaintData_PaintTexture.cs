using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The category is painted on: the brush texture, BrushSize pixels of the canvas, is stamped
	/// through the mask (none when the path is empty) on canvas layer paintLayerId.
	/// </summary>
	public class TallenorMakeupCategoryPaintData_PaintTexture : TallenorMakeupCategoryPaintData
	{
		public string paintBrushPath;
		public string paintMaskPath;
		public int paintLayerId;
		public Vector2 BrushSize;
		public bool paintBlendColor;
		public bool faceToCameraWhenPaint;
	}
}
