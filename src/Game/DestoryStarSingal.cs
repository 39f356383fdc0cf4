using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Clears the flying stars and coins.
	/// </summary>
	public class DestoryStarSingal : Signal
	{
	}
}
