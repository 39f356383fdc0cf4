using UnityEngine;
using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent on each move of a dragged makeup item: the screen point of its tip and its category.
	/// </summary>
	public class TallenorMakeupPaintSignal : Signal<Vector2, TallenorMakeupCategory>
	{
	}
}
