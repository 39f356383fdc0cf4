namespace ZenmeNia
{
	/// <summary>
	/// A catalogue item as one role's wardrobe offers it.
	/// </summary>
	public class TallenorRoleDressItemHolder
	{
		public TallenorRoleDressItemHolder(TallenorDressItemHolder linked)
		{
			LinkedDressItemHolder = linked;
		}

		public TallenorDressItemHolder LinkedDressItemHolder { get; private set; }
	}
}
