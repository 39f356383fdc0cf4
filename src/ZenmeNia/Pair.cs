namespace ZenmeNia
{
	/// <summary>
	/// Two values kept together.
	/// </summary>
	public class Pair<T, U>
	{
		public T First;
		public U Second;

		public Pair(T first, U second)
		{
			First = first;
			Second = second;
		}
	}
}
