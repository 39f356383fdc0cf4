using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A part of the game that lives on an object of its own and gets the application's messages.
	/// </summary>
	public class TallenorModuleBase : MonoBehaviour
	{
	}
}
