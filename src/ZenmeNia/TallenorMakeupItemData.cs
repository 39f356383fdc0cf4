namespace ZenmeNia
{
	/// <summary>
	/// One swatch of a makeup category: its icons (the swatch, then the brush or tool when it has
	/// one) and the texture it paints with, if any.
	/// </summary>
	public class TallenorMakeupItemData
	{
		public int m_Index;
		public TallenorMakeupCategory Category;
		public string[] m_IconPaths;
		public string m_TexturePath;
	}
}
