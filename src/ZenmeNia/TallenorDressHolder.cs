namespace ZenmeNia
{
	/// <summary>
	/// An entry of the dress catalogue: a category or an item.
	/// </summary>
	public class TallenorDressHolder
	{
		public string id;
	}
}
