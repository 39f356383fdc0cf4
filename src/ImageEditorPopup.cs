/*
 * Runs a cover-editing popup. Category buttons load that category's items into a scroll grid
 * through a coroutine that slides the old grid away first. Cover and decoration items toggle one
 * overlay image each and remember the chosen index per category. Sticker items spawn a
 * StickerDragButton that is placed on the sticker panel in a diagonal cascade. One shared
 * selection border follows whichever sticker mCurSelectSticker points at, and drags on the border
 * control scale and rotate that sticker. A gold-move signal feeds the gold and fans counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;
using Game;
using UnityEngine.EventSystems;


public class ImageEditorPopup : GameView
{
    [SerializeField]
    private GameObject            mainTexture;
    [SerializeField]
    private Image                editPanelBG;
    [SerializeField]
    private GameObject          m_ScalePanel;
    [SerializeField]
    private GameObject          m_LeftItemPanel;
    [SerializeField]
    private Image                 decorateIamge;
    [SerializeField]
    private Image                         coverImage;
    [SerializeField]
    private GameObject                    stickerPanel;
    [SerializeField]
    private GameObject                     itemButtonPanel;

    [SerializeField]

    private TallenorScrollControl              scrollControl;

    [SerializeField]
    private GameObject                    sureButton;

    [SerializeField]
    private Transform                     goldPanel;
    [SerializeField]
    private Transform                     funsPanel;
    [SerializeField]
    private GameGlodControl              glodControl;
    [SerializeField]
    private GameFansControl             funsControl;


    private TallenorMainController            m_MainController;
    private ImageEditorCategoryButton     m_curSelectCategoryButton;
    /// <summary>
    /// Maps a category to its selected item index, which starts at 1; 0 means nothing is selected.
    /// Only Cover and Dec are added, so other categories never store or restore a selection.
    /// </summary>
    Dictionary<CoverEditCategory, int>    PhotoSelectDict;

    PhotoItemButton curSelectItemButton;
    Camera rendercamera;

    Vector2 StickerPanelSize;
    [SerializeField]
    private GameObject mSelectBorder;
    [SerializeField]
    private BoaderDragControl mBoaderDragControl;
    GameObject _mcurSelectSticker;


    /// <summary>
    /// Panel-local corner anchor for the next sticker's top-left corner; each placed sticker moves
    /// it 20 units along directionVector.
    /// </summary>
    Vector2 DefaulePos;
    /// <summary>
    /// Unit vector pointing from the panel's top-left corner toward its bottom-right corner.
    /// </summary>
    Vector2 directionVector;

    [Inject]
    public GoldMoveFinishSignal mGoldMoveFinishSignal { get; set; }


    public Image EditPanelBg
    {
        get{
            return editPanelBG;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    protected override void AddListeners()
    {
        base.AddListeners ();
        mGoldMoveFinishSignal.AddListener(OnMoveFinish);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners ();
        mGoldMoveFinishSignal.RemoveListener(OnMoveFinish);
    }
    [Inject]
    public GameGlobalData GlobalData { get; set; }

    /// <summary>
    /// Ignores zero and negative scores. Fan scores go to the fans counter; gold scores also log a
    /// Coins_Earned analytics event with the scene name and the current balance.
    /// </summary>
    void OnMoveFinish(int score, bool fans)
    {   
        if(fans)
        {

            if (score > 0) 
            {
                funsControl.AddFans(score);
            }

        }else
        {

            if (score > 0) 
            {
                glodControl.AddGlod(score);
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add ("Scene", ZenmeNia.CCFlurry.GetFlurrySceneName (GlobalData.CurSceneID) + "_CoverShootResult");
                param.Add ("Coins_Balance", ZenmeNia.CCFlurry.GetCoinsBallance (CharacterProfileData.Instance.GoldNum));
                ZenmeNia.CCFlurry.LogEvent ("Coins_Earned", param);
            }
        }
    }

    protected void Init()
    {
       
        // Going through the property, not the field, so the border is also parked under this popup
        // and hidden.
        mCurSelectSticker = null;
        // The item menu starts offscreen at x = 400; ShowMeumPanel slides it to 0.
        m_LeftItemPanel.transform.SetLocal_X(400);

        ImageEditorCategoryButton[] buttons = this.gameObject.GetComponentsInChildren<ImageEditorCategoryButton>();
        
        foreach (var button in buttons)
        {
            button.OnSelect = OnCategoryButtonClick;
        }

        PhotoSelectDict = new Dictionary<CoverEditCategory, int>();
        PhotoSelectDict.Add(CoverEditCategory.Cover,0);
        PhotoSelectDict.Add(CoverEditCategory.Dec,0);

        coverImage.gameObject.SetActive(false);
        decorateIamge.gameObject.SetActive(false);
        editPanelBG.gameObject.SetActive(false);

        m_MainController = TallenorMainController.Instance;
        if (mBoaderDragControl != null)
        {
            mBoaderDragControl.OnDragMoveUpdate += ContrlSelectSticker;
            mBoaderDragControl.OnDrageEndCallBack+=OnStickerDragEnd;
        }

        // Example: an 800x600 panel gives DefaulePos (-400, 300) and directionVector (800,
        // -600).normalized = (0.8, -0.6).
        StickerPanelSize = stickerPanel.GetComponent<RectTransform>().GetSize();

        DefaulePos = new Vector2(-StickerPanelSize.x/2,StickerPanelSize.y/2);
        directionVector = new Vector2(StickerPanelSize.x,-StickerPanelSize.y).normalized;

        goldPanel.gameObject.SetActive(false);
        funsPanel.gameObject.SetActive(false);



    }

    protected override void Start()
    {
        base.Start();

        Canvas canvas = GetComponentInParent<Canvas>();
        if (null != canvas)
        {
            rendercamera = canvas.worldCamera;
        }

        // The confirm button stays at zero scale until the menu has slid in.
        sureButton.transform.localScale = Vector3.zero;
       
    }

    public void ShowMeumPanel()
    {
        // Slides the menu in over 0.5 s, then pops the confirm button to full size over 0.3 s and
        // shows the gold and fans panels.
        LeanTween.moveLocalX(m_LeftItemPanel, 0, 0.5f).onComplete = delegate() {

            sureButton.transform.localScale = Vector3.zero;
            LeanTween.scale(sureButton, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutExpo);
            goldPanel.gameObject.SetActive(true);
            funsPanel.gameObject.SetActive(true);
        };
    }
        

    void OnCategoryButtonClick(ImageEditorCategoryButton button)
    {
        // Clicking the category that is already active does nothing.
        if (m_curSelectCategoryButton == button)
        {
            return;
        }
        // The coroutine runs up to its first yield before the next line, so LoadItem still sees
        // the previous button. On the very first click that button is null, so nothing is slid out
        // or cleared.
        StartCoroutine(LoadItem(button.Category));
        m_curSelectCategoryButton = button;
    }

    IEnumerator LoadItem(CoverEditCategory category)
    {
        // Touch and scrolling stay off during the swap so items cannot be clicked mid-transition;
        // both are turned back on at the end.
        m_MainController.TouchEnable = false;
        scrollControl.ScrollRect.enabled = false;

        if (m_curSelectCategoryButton != null)
        {
            // Slides the current grid 1700 units down over 0.3 s and waits for it to finish before
            // clearing the items.
            CCAction.MoveLocalY (scrollControl.GridGroup.gameObject, -1700, 0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.3f);
            scrollControl.Clear();
            yield return new WaitForEndOfFrame();
        }

        scrollControl.GridGroup.transform.SetLocal_Y(-1700);

        InitCategoryItems(category);

        yield return new WaitForEndOfFrame();
        scrollControl.ScrollRect.enabled = true;

        m_MainController.TouchEnable = true;

    }

    void InitCategoryItems(CoverEditCategory category)
    {
        scrollControl.GridGroup.SetInfo(category.GetGridInfo());
        int counts = category.GetCounts();

        // Item indices start at 1; a category count of 0 creates no items.
        for (int i = 1; i <= counts; i++)
        {
            int index = i;

            PhotoItemButton bgItem = PhotoItemButton.CreateItem(category, i, scrollControl.GridGroup.transform);
            // Odd indices are free and even indices are RV-locked, e.g. item 1 free, item 2 RV,
            // item 3 free.
            int rvid = i % 2;
            if (1 == rvid)
            {
                bgItem.InitStateControl(TallenorLockType.Non,category.GetItemRvName(i));
            } else if (0 == rvid)
            {
                bgItem.InitStateControl(TallenorLockType.RV,category.GetItemRvName(i));
            }

            // Sticker items report through OnSelectSticker; onItemClick is only wired for the
            // other item types.
            if (bgItem is PhotoStickerItemButton)
            {
                ((PhotoStickerItemButton)bgItem).OnSelectSticker = OnSelectSticker;
            }
            else
            {
                bgItem.onItemClick = OnItemButton;
            }
            

            // Re-highlights the stored choice when a category is reloaded. A stored 0 matches no
            // item, because indices start at 1.
            if (PhotoSelectDict.ContainsKey(category) && index == PhotoSelectDict[category])
            {
                bgItem.Selected = true; 
                curSelectItemButton = bgItem;
            }
        }

        scrollControl.InitSize();
        scrollControl.SetGridEnable(true);
    }

    void OnItemButton(PhotoItemButton item)
    {

        CoverEditCategory type = item.Category;

        // Clicking the selected item again deselects it, resets the stored index to 0 and hides
        // its overlay image.
        if (curSelectItemButton ==item)
        {
            if (PhotoSelectDict.ContainsKey(type))
                PhotoSelectDict[type] =0;
            curSelectItemButton.Selected = false;
            curSelectItemButton = null;

            switch (type)
            {
                case CoverEditCategory.Cover:
                    coverImage.gameObject.SetActive(false);
                    break;
                case CoverEditCategory.Dec:
                    decorateIamge.gameObject.SetActive(false);
                    break;

            }

            return;
        }

        if (curSelectItemButton != null)
        {
            curSelectItemButton.Selected=false;

        }
        curSelectItemButton = item;
        curSelectItemButton.Selected = true;

        if (PhotoSelectDict.ContainsKey(type))
        {
            PhotoSelectDict[type] = item.ItemIndex;
        }

        ChangePhotoImage(item);
    }

    /// <summary>
    /// The setter keeps the single selection border in step with the selection: null parks the
    /// border, anything else attaches the border to that sticker.
    /// </summary>
    public GameObject mCurSelectSticker{
        get {
            return _mcurSelectSticker;
        }
        set {
            _mcurSelectSticker = value;
            if(value == null) {
                removeStickerBorder();
            } else {
                SetSlectBorderTran(value);
            }
        }
    }


    public void removeStickerBorder()
    {
        // Moves the border back under the popup, so it is not destroyed together with a sticker it
        // was parented to.
        mSelectBorder.transform.SetParent(transform);
        mSelectBorder.SetActive(false);
    }
    void SetSlectBorderTran(GameObject go)
    {
        mSelectBorder.SetActive(true);
        // As a child, the border follows the sticker's movement, scale and rotation. It is sized
        // to the sticker image, centred, enlarged 1.1x and unrotated relative to the sticker.
        mSelectBorder.transform.SetParent(go.transform);
        mSelectBorder.transform.localPosition = Vector3.zero;
        mSelectBorder.GetComponent<RectTransform>().SetSize(go.GetComponent<Image>().GetComponent<RectTransform>().GetSize());
        mSelectBorder.transform.localScale = Vector3.one * 1.1f;
        mSelectBorder.transform.localRotation = Quaternion.identity;
    }



    void ChangePhotoImage(PhotoItemButton button)
    {
        CoverEditCategory type = button.Category;

        switch (type)
        {
            case CoverEditCategory.Cover:
                coverImage.gameObject.SetActive(true);
                coverImage.SetSprite(type.GetItemPicPath(button.ItemIndex), false);

                break;
            case CoverEditCategory.Dec:
                decorateIamge.gameObject.SetActive(true);
                decorateIamge.SetSprite(type.GetItemPicPath(button.ItemIndex), false);
                break;
        }
    }

    public void EnterEdit(GameObject target)
    {

        editPanelBG.gameObject.SetActive(true);

        // Reparents the target under the main texture and shows the editing background.
        target.transform.SetParent(mainTexture.transform);

    }



    //call back when sticker is selected
    void OnSelectSticker(StickerDragButton target)
    {
        // New stickers go on the sticker panel at half scale, at the next cascade position worked
        // out from their native image size.
        target.transform.SetParent(stickerPanel.transform);
        target.transform.localScale = Vector3.one * 0.5f;
        target.transform.localPosition = stickerPos(target.ImageSize);
        // Dragging the sticker out of its area deletes the current selection; pressing or clicking
        // the sticker selects it.
        target.OnDestorySticker = OnStickerControlClickDelect;
        target.OnselectSticker = delegate(GameObject sticker) {
            mCurSelectSticker = sticker;
        };

        mCurSelectSticker = target.gameObject;
    }
    void OndestoryStikcer(){
        mCurSelectSticker = null;
    }

    public void CleanStickerControl()
    {
        mCurSelectSticker = null;
    }

    //handle the scale and rotation drag control of selected sticker
    public void ContrlSelectSticker(PointerEventData eventData, Vector2 startpos)
    {

        // The camera comes from the parent canvas in Start; without it, drags are ignored.
        if (rendercamera == null)
        {
            return;
        }

        if (mCurSelectSticker != null)
        {
            // Compares the pointer's offset from the sticker centre now and one step earlier (now
            // minus delta).
            Vector3 stickerSrceenPos = rendercamera.WorldToScreenPoint(mCurSelectSticker.transform.position);
            Vector2 secondDrageScreenOffset = eventData.position - new Vector2(stickerSrceenPos.x,stickerSrceenPos.y);/////second position 
            Vector2 firstDrageScreenOffset = secondDrageScreenOffset - eventData.delta; ////first position
            float lastScale = mCurSelectSticker.transform.localScale.x;
            // Example: an offset of 100 growing to 120 gives a factor of 1.2, so scale 0.5 becomes
            // 0.6. The result is clamped to 0.3 through 3, so a zero previous offset (infinite
            // factor) caps at 3.
            float scaleFactor = secondDrageScreenOffset.magnitude / firstDrageScreenOffset.magnitude;
            float scale = scaleFactor * mCurSelectSticker.transform.localScale.x;
            scale = Mathf.Clamp(scale, 0.3f, 3);
            mCurSelectSticker.transform.localScale = Vector3.one * scale;

            // The unsigned angle between the two offsets comes from acos of their unit dot
            // product.
            float cosangle = Vector2.Dot(secondDrageScreenOffset.normalized, firstDrageScreenOffset.normalized); 
            float angle = Mathf.Acos(cosangle);


            // The sign comes from comparing slopes. Example: a first offset of (100, 0) has slope
            // 0 and a second of (100, 10) has slope 0.1. Since 0 > 0.1 is false, the angle stays
            // positive, about 5.7 degrees.
            if (firstDrageScreenOffset.y / firstDrageScreenOffset.x > secondDrageScreenOffset.y / secondDrageScreenOffset.x)
            {
                angle = -Mathf.Rad2Deg * angle;
            }
            else
            {
                angle = Mathf.Rad2Deg * angle;

            }


            // Rotation is skipped for a non-numeric angle; Mathf.Acos yields NaN when rounding
            // pushes cosangle just past 1.
            if(!angle.IsNumber()){
                return;
            }

            Vector3 euler = new Vector3(0, 0, angle);
            mCurSelectSticker.transform.Rotate(euler);

        }
    }

    void OnStickerDragEnd()
    {

    }

    public void OnStickerControlClickDelect()
    {   
        GameObject recordStick = mCurSelectSticker;
        // The selection is cleared first so the border is moved off the sticker before Destroy,
        // which would otherwise take the border with it.
        mCurSelectSticker = null;
        Destroy(recordStick);



    }

    Vector3 stickerPos(Vector2 textureSize)
    {
        // Example: with the 800x600 panel and a 100x100 sticker, nextpos = (-400 + 50 + 16, 300 -
        // 50 - 12) = (-334, 238). That is inside the panel, so DefaulePos advances to (-384, 288)
        // and (-334, 238) is returned.
        Vector2 nextpos = DefaulePos + new Vector2(textureSize.x/2,-textureSize.y/2) + directionVector* 20;

        // When the next step would pass the right or bottom edge, the sticker goes at the current
        // anchor and the anchor does not advance, so later stickers stack there.
        if(nextpos.x > StickerPanelSize.x/2  || nextpos.y < -StickerPanelSize.y / 2)
        {
            return new Vector3(DefaulePos.x + textureSize.x/2,DefaulePos.y - textureSize.y/2,0);

        }

        DefaulePos += directionVector*20;
        Vector2 dpos = DefaulePos + new Vector2(textureSize.x/2,-textureSize.y/2);
        return new Vector3(dpos.x,dpos.y,0);
    }

    public float GetMainTextureScale()
    {
        // Reads only the x scale as the main texture's scale.
        return editPanelBG.transform.localScale.x;
    }
}
