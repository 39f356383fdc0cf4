using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// One makeup category: the sprites of its tab, the prefab and layout of its items, how it puts
	/// makeup on and on which layer of the face.
	/// </summary>
	public class TallenorMakeupCategoryData
	{
		public TallenorMakeupCategory Category;
		public string m_IconNormalPath;
		public string m_IconSelectedPath;
		public string m_BGNormalPath;
		public string m_BGSelectPath;
		public string m_ItemPrefabsPath;
		public List<TallenorMakeupItemData> ItemList;
		public GridInfo m_ItemGridInfo;
		public TallenorMakeupCategoryPaintData PaintData;
		public TallenorMakeupPaintLayer PaintLayer;
	}
}
