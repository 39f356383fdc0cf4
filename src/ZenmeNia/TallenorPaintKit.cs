using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The nail code's name for the paint kit.
	/// </summary>
	public class TallenorPaintKit : TallenorMakeupPaintKit
	{
		public TallenorPaintKit(Material mat, string texProperty) : base(mat, texProperty)
		{
		}
	}
}
