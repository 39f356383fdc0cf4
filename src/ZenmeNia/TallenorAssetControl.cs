namespace ZenmeNia
{
	/// <summary>
	/// Gives the dress catalogue to the roles and scenes.
	/// </summary>
	public class TallenorAssetControl
	{
		private readonly TallenorAssetConfigHolder m_ConfigHolder = new TallenorAssetConfigHolder();

		public TallenorAssetConfigHolder ConfigHolder
		{
			get { return m_ConfigHolder; }
		}
	}
}
