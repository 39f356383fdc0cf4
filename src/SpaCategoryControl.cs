/*
 * Runs the spa category sequence and routes scene drags. Button clicks and the next signal both
 * hide the nozzle first, then call SetCategory once it is away. SetCategory resets the paint kit,
 * prepares the character for the category, dispatches the category signal and scrolls the list to
 * the selected button. Drags starting on the UI are ignored; those on the nozzle are forwarded to
 * it, and any others rotate the character.
 */
using UnityEngine;
using TabTale;
using System.Collections.Generic;
using ZenmeNia;
using Game;

public class SpaCategoryControl : GameView {

	#region  Basice 

	[Inject]
	public SpaNextSignal m_NextSingal{ get; set;}

    [Inject]
    public DragGestureSignal dragGestureSignal { get; set; }

	 [Inject]
	public SpaCategorySignal  m_CategorySignal {get; set;}
	#endregion

	public SpaCategoryButton m_SelectedButton;
	private List<SpaCategoryButton> m_ButtonList;
	[SerializeField]
	private SpaCategory m_Category = SpaCategory.Cleanser;
	private List<SpaCategory> m_FinishList;

	bool m_Finished;
	[SerializeField]
	private Collider m_UICollider;
	[SerializeField]
	private TallenorScrollControl m_CategoryScroll;
    [SerializeField]
    SpaPlantControl m_PlantControl;
	public GameSpaNozzleItemView m_NozzleView;

	protected override void AddListeners() {
		base.AddListeners();
		m_NextSingal.AddListener(SetNext);
        dragGestureSignal.AddListener(OnSceneDrag);

	}
	
	protected override void RemoveListeners() {
		base.RemoveListeners();
		m_NextSingal.RemoveListener(SetNext);
        dragGestureSignal.RemoveListener(OnSceneDrag);
    }

	public void InitCategory(){
        // Places the nozzle's rest x 0.1 units left of the character.
        Vector3 p = m_NozzleView.showPos;
        p.x = SpaData.CharacterControl.Character.transform.position.x - 0.1f;
        m_NozzleView.showPos = p;

        // The first call builds the buttons and clicks Cleanser inside the loop. Its SetCategory
        // runs only after the nozzle's hide coroutine waits, so the list is complete by then.
        // Later calls reselect the first button.
        if (m_ButtonList == null) {
			m_ButtonList = new List<SpaCategoryButton>();
			var categoryies = SpaData.GetCategory();
			foreach (var category in categoryies) {
				var btn = SpaCategoryButton.Create(category, m_CategoryScroll.GridGroup.transform);
				btn.onCategoryClick = OnCategoryClick;
				if (category == SpaCategory.Cleanser) {
					OnCategoryClick(btn);
				}
				m_ButtonList.Add(btn);
			}
			m_CategoryScroll.InitSize();
		} else {
			OnCategoryClick(m_ButtonList[0]);
		}

	}

	#region  Basic
	protected override void Awake() {
		base.Awake();
	}

	protected override void Start () {
		base.Start();
		m_FinishList = new List<SpaCategory>();
	}

	#endregion
    bool isUGUITouched = false;
    bool m_IsDragRotating;
    [SerializeField]
    private Camera UICamera;

    void OnCategoryClick(SpaCategoryButton button){
		// A repeat click on the selected button is ignored. Leaving Nosestrip stops its guide
		// before the new button is stored.
		if (m_SelectedButton == button) {
			return;
		}
		if (m_SelectedButton != null) {
			m_SelectedButton.SetUnSelected();
		}
		button.SetSelected();
		if (m_SelectedButton != null) {
			SpaData.CharacterControl.FaceToCamera();
            if (m_SelectedButton.Category == SpaCategory.Nosestrip) {
                SpaNosestripControl _control = FindObjectOfType<SpaNosestripControl>();
                if (_control != null) { _control.StopsGuide(); }
            }
        }
        m_SelectedButton = button;
        SpaData.Instance.canDrag = true;
        SpaData.Instance.isPasteMask = false;
        m_NozzleView.Hide(()=>{
			SetCategory(button.Category);
		});
	}

	public void SetNext(SpaCategory category){
        // Records the category in the character's finishList once, then advances to
        // category.GetNext() after the nozzle hides; Perfume also hides the plant.
        if (!SpaData.CharacterControl.finishList.Contains(category))
        {
            SpaData.CharacterControl.finishList.Add(category);
        }
        CheckAllFinished();
        SpaData.Instance.canDrag = true;
        SpaData.Instance.isPasteMask = false;
        if (category == SpaCategory.Perfume){
            m_PlantControl.Hide();
        }
        m_NozzleView.Hide(()=>{
			SpaCategory cate = category.GetNext();
            SetCategory (cate);
		});
	}
	bool inDragNozzle ;

	void SetCategory(SpaCategory category){
		// The paint kit is reset before any per-category setup. Mask runs the cleanser data setup
		// first, then its own. The signal is dispatched after setup, and GameSpaNozzleItemView
		// uses it to clear its finished flag.
		SpaData.CharacterControl.DetailPaintKit.Reset();
		m_Category = category;
		CheckSelectStates();
		SpaData.CharacterControl.HidePouchGuide();
		if (category == SpaCategory.Cleanser) {
			SpaData.Instance.InitCleanserData();
			SpaData.CharacterControl.InitCleaner();
		} else if (category == SpaCategory.Mask) {
			SpaData.Instance.InitCleanserData();
			SpaData.Instance.InitMaskData();
			SpaData.CharacterControl.InitCleaner();
		}
		else if (category == SpaCategory.Pimple) {
            SpaData.CharacterControl.InitPimple();
        } else if (category == SpaCategory.Concealer){
			SpaData.CharacterControl.InitConcealer();
		} else if(category == SpaCategory.Pouch){
			SpaData.CharacterControl.InitPouch();
		}
		m_CategorySignal.Dispatch(category);
		SpaData.CharacterControl.SetEyeOpenEnable(true);
		SpaData.CharacterControl.FaceToCamera();
		CheckScorll();
	}

	void CheckSelectStates(){
		// Selects only buttons matching m_Category and stores the match in m_SelectedButton, which
		// CheckScorll reads.
		foreach (var button in m_ButtonList) {
			if (button.Category == m_Category) {
				button.SetSelected();
				m_SelectedButton = button;
			} else {
				button.SetUnSelected();
			}
		}
	}

	void SetFinished(SpaCategory category){
		if (m_FinishList.Contains(category) == false) {
			m_FinishList.Add(category);
			CheckAllFinished();
		}
	}
		
	void CheckAllFinished(){
		// isOneFinished is set once the character's finishList holds eight categories.
		if (SpaData.CharacterControl.finishList.Count == 8) {
			SpaData.Instance.isOneFinished = true;
		}
	}

	public void CheckScorll(){
		UnityEngine.UI.GridLayoutGroup _parent = m_CategoryScroll.GridGroup;
		float localY = _parent.transform.localPosition.y;
		Vector2 cellSize = _parent.cellSize;
		float rectHeight = m_CategoryScroll.GetComponent<RectTransform>().GetHeight();
		// curY is the selected button's height within the scroll view.
		float curY = localY + m_SelectedButton.transform.localPosition.y;
		// Below -690 the grid moves up. For localY 0 and curY -800, the target is 0-(-90)+79=169,
		// reached in 169/100*0.3, about 0.51 seconds. Above 0 the grid returns to 0, at the same
		// 0.3 seconds per 100 units.
		if (curY < - 490 - 200) {
			float nearLocalY = localY - (curY + 710) + 79;
			float tTime = (Mathf.Abs(localY - nearLocalY) / 100f) * 0.3f;
			CCAction.MoveLocalY(_parent.gameObject,nearLocalY,tTime,LeanTweenType.linear);
		} else if (curY > 0)  {
			float nearLocalY = localY - Mathf.Abs(m_SelectedButton.transform.localPosition.y + 158);
			nearLocalY = 0;
			float tTime = (Mathf.Abs(localY - nearLocalY) / 100f) * 0.3f;
			CCAction.MoveLocalY(_parent.gameObject,nearLocalY,tTime,LeanTweenType.linear);
		}
	}

    #region doContinue
    void OnSceneDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                // A touch on the UI collider returns before setting either drag flag, so Updated
                // does nothing until Ended clears state.
                isUGUITouched = CCCollider.IsTouchCollider(UICamera, m_UICollider);
                if (isUGUITouched)
                {
                    return;
                }
                inDragNozzle = m_NozzleView.IsTouch();
                if (inDragNozzle)
                {
                    SpaData.CharacterControl.FaceToCamera();
                    m_NozzleView.DragStart();
                }
                else
                {
                    m_IsDragRotating = true;
                }
                if (m_Category == SpaCategory.Nosestrip)
                {
                    SpaNosestripControl _control = FindObjectOfType<SpaNosestripControl>();
                    _control.StopsGuide();
                }
                if (m_Category == SpaCategory.Pouch)
                {
                    SpaData.CharacterControl.HidePouchGuide();
                }
                break;
            case ContinuousGesturePhase.Updated:
                if (m_IsDragRotating)
                {
                    if (SpaData.Instance.canDrag)
                    {
                        // Each pixel of horizontal drag turns the character -0.3 degrees about y:
                        // 100 pixels right gives -30 degrees. This happens only while canDrag is
                        // set.
                        SpaData.CharacterControl.Character.transform.Rotate(0f, -pDragGesture.DeltaMove.x * 0.3f, 0f);
                    }
                }
                else if (inDragNozzle)
                {
                    m_NozzleView.OnDrag(pDragGesture.Position);
                }
                break;
            case ContinuousGesturePhase.Ended:
                if (inDragNozzle)
                {
                    m_NozzleView.DragEnd();
                    inDragNozzle = false;
                }
                isUGUITouched = false;
                m_IsDragRotating = false;
                break;
        }
    }
    #endregion
}
