using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A dress item of the catalogue: its model is the prefab "dress/{id}" and its icon the sprite
	/// "dress_icon/{id}".
	/// </summary>
	public class TallenorDressItemHolder : TallenorDressHolder
	{
		public TallenorDressHolder ParentHolder;
		public TallenorDressCoverLayer CoverLayer;

		public string ModelPath
		{
			get { return "dress/" + id; }
		}

		public void LoadIconImage(Image image, bool nativeSize)
		{
			TallenorSprite.SetSprite(image, "dress_icon/" + id, nativeSize);
		}
	}
}
