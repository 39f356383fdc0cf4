/*
 * Category button in the scroll list. Create instantiates the prefab and loads the category's
 * icon. A click forwards the button to onCategoryClick, which SpaCategoryControl assigns.
 * Selection shows a highlight, and finishing shows a marker.
 */
using UnityEngine;
using ZenmeNia;
using TabTale;
using UnityEngine.UI;

public class SpaCategoryButton : TallenorScrollDragButton {

	[SerializeField]
	private SpaCategory m_Category;
	[SerializeField]
	private GameObject m_SelectImage;
	[SerializeField]
	private GameObject m_FinishedObj;
	[SerializeField]
	private Image m_Icon;
    bool isFinished;
	public bool InSelected;

	/// <summary>
	/// Defaults to an empty delegate so OnClick can invoke it without a null check.
	/// </summary>
	public System.Action<SpaCategoryButton> onCategoryClick = delegate {};

	public SpaCategory Category{ get { return m_Category; } }

	public static SpaCategoryButton Create(SpaCategory category, Transform parent){
		SpaCategoryButton item = TallenorLoad.Instantiate<SpaCategoryButton>("spa_category", parent, TallenorLoad.TransStayOption.Non);
		item.InitInfo(category);
		return item;
	}

	public void InitInfo(SpaCategory category){
		m_Category = category;
		string tFile = category.GetSpriteName_Normal();
		m_Icon.sprite = Resources.Load<Sprite>(tFile);
		m_Icon.SetNativeSize();
	}

	/// <summary>
	/// A selected button ignores touches, so clicking it again does nothing.
	/// </summary>
	protected override bool IsTouchEnabled {
		get {
			if (InSelected) {
				return false;
			}
			return base.IsTouchEnabled;
		}
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		onCategoryClick(this);
	}

	public void SetSelected(){
		InSelected = true;
		m_SelectImage.SetActive(true);
	}

	public void SetUnSelected(){
		InSelected = false;
		m_SelectImage.SetActive(false);
	}

	public bool IsFinished{
		get {
			return isFinished;
		}
	}

	public void SetFinished(){
		if (m_FinishedObj != null) {
			m_FinishedObj.SetActive (true);
		}
        isFinished = true;
	}
}
