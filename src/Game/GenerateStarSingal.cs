using strange.extensions.signal.impl;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// Asks for stars (fans, when true) or coins to fly to their counter: the x ranges they start
	/// in, how many, and the amount they bring.
	/// </summary>
	public class GenerateStarSingal : Signal<Vector2[], int, int, bool>
	{
	}
}
