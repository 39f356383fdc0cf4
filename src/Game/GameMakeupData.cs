/*
 * Supplies the makeup editor with a fixed table of nine makeup categories and the selectable items
 * in each one, built lazily the first time CategoryList() is called. Building the categories pulls
 * in each category's item list, grid layout and paint settings, so the item dictionary is filled
 * as a side effect of the first category build. Category entries come in two paint kinds: most get
 * their own brush-painting settings from CreatePaintData_PaintTexture, while eyebrow and eye
 * colour share one texture-swap settings object. GetPaintSize and GetGridInfo are virtual, so a
 * subclass can change brush sizes or grid layout without rewriting the tables, and the two
 * builders share no state beyond the two cached collections.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
    public class GameMakeupData : ITallenorMakeupData
    {
        /// <summary>
        /// Cached category table, null until the first CategoryList() call, then kept for the
        /// object's lifetime. Its order is the order the categories are added in InitCategoryData.
        /// </summary>
        private List<TallenorMakeupCategoryData> m_CategoryList;
        /// <summary>
        /// Items per category, keyed by category; null until ItemList() first runs. Each list is
        /// the same list object that InitCategoryData stores in the matching category's ItemList.
        /// </summary>
        private Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>> m_ItemDatas;

        /// <summary>
        /// Does no work; both collections stay null here and are built on first use.
        /// </summary>
        public GameMakeupData()
        {
        }

        /// <summary>
        /// Returns the cached list, so every caller gets the same instance and any change a caller
        /// makes to it is seen by later callers.
        /// </summary>
        public virtual List<TallenorMakeupCategoryData> CategoryList()
        {
            // The null check keeps InitCategoryData from running more than once through this path;
            // it appends its nine entries each time it runs.
            if(m_CategoryList == null){
                InitCategoryData();
            }

            return m_CategoryList;
        }

        public virtual TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory pCategory)
        {
            // Goes through CategoryList(), which builds the list on the first call. Returns null
            // when no entry has the requested category.
            foreach(TallenorMakeupCategoryData lData in CategoryList())
            {
                // Matches on the enum value only, so if two entries shared a category the one
                // added first would win.
                if(lData.Category == pCategory)
                {
                    return lData;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the whole item dictionary on first use, not just the requested category.
        /// Categories with no entry give null rather than an empty list, so a category added to
        /// InitCategoryData without items in InitItemData ends up with a null ItemList.
        /// </summary>
        private List<TallenorMakeupItemData> ItemList(TallenorMakeupCategory pCategory)
        {
            if(m_ItemDatas == null){
                InitItemData();
            }

            // ContainsKey guards the indexer, which would throw KeyNotFoundException for a missing
            // key.
            if(m_ItemDatas.ContainsKey(pCategory)){
                return m_ItemDatas[pCategory];
            }
            return null;
        }

        /// <summary>
        /// Each category block fills icon and background sprite paths, the item prefab path, the
        /// item list, the grid layout, the paint settings and the paint layer, then appends the
        /// entry. ItemList, GetGridInfo and GetPaintSize are called while building, so the item
        /// dictionary is created here and any overrides of the two virtual methods are used.
        /// </summary>
        private void InitCategoryData()
        {
            if(m_CategoryList == null){
                m_CategoryList = new List<TallenorMakeupCategoryData>();
            }

            // One instance is created and assigned to both eyebrow and eye colour below, so those
            // two entries hold the same object and a change made through one is visible through
            // the other.
            TallenorMakeupCategoryPaintData_ChangeTexture r_PaintData_ChangeTexture = new TallenorMakeupCategoryPaintData_ChangeTexture();

            //cheek
            TallenorMakeupCategoryData lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Cheek;
            lData.m_IconNormalPath = "Sprite/Category/ico_cheek_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_cheek_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Cheek";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Cheek uses the brush-painting settings: maskTag "cheek" becomes the mask path
            // "mask/cheek_mask", GetPaintSize gives 128x128 for Cheek, and layer id 0 is used.
            lData.PaintData = CreatePaintData_PaintTexture("cheek", GetPaintSize(lData.Category), 0, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.Head;
            m_CategoryList.Add(lData);

            //eyebrow
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Eyebrow;
            lData.m_IconNormalPath = "Sprite/Category/ico_eyebrow_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_eyebrow_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Eyebrow";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Eyebrow takes the shared texture-swap settings instead of a brush, so GetPaintSize
            // is never consulted for it.
            lData.PaintData = r_PaintData_ChangeTexture;
            lData.PaintLayer = TallenorMakeupPaintLayer.EyeBrow;
            m_CategoryList.Add(lData);

            //eyecolor
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Eyecolor;
            lData.m_IconNormalPath = "Sprite/Category/ico_eyecolor_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_eyecolor_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeColor";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Eye colour reuses the same shared texture-swap instance as eyebrow. Its items are
            // the ones that carry an m_TexturePath for this category.
            lData.PaintData = r_PaintData_ChangeTexture;
            lData.PaintLayer = TallenorMakeupPaintLayer.Eye;
            m_CategoryList.Add(lData);

            //eyelash
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Eyelash;
            lData.m_IconNormalPath = "Sprite/Category/ico_eyelash_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_eyelash_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLash";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // The tag keeps its capital letter, so the mask path is "mask/Eyelash_mask";
            // GetPaintSize returns 80x80 for Eyelash.
            lData.PaintData = CreatePaintData_PaintTexture("Eyelash", GetPaintSize(lData.Category), 0, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.EyeLash;
            m_CategoryList.Add(lData);

            //eyeline
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Eyeline;
            lData.m_IconNormalPath = "Sprite/Category/ico_eyeline_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_eyeline_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLine";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            lData.PaintData = CreatePaintData_PaintTexture("Eyeline", GetPaintSize(lData.Category), 0, false, true);
            // Eyeline and eyeshadow both draw on Head_Layer2, while lip gloss, lipstick and
            // painting share Head_Layer1.
            lData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;
            m_CategoryList.Add(lData);

            //eyeshadow
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Eyeshadow;
            lData.m_IconNormalPath = "Sprite/Category/ico_eyeshadow_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_eyeshadow_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeShadow";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Eyeshadow gets "mask/Eyeshadow_mask" and an 80x80 brush.
            lData.PaintData = CreatePaintData_PaintTexture("Eyeshadow", GetPaintSize(lData.Category), 0, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;
            m_CategoryList.Add(lData);

            //lipgloss
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Lipgloss;
            lData.m_IconNormalPath = "Sprite/Category/ico_lip_gloss_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_lip_gloss_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipgloss";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Lip gloss gets "mask/lipgloss_mask" and an 80x80 brush, as lipstick does below.
            lData.PaintData = CreatePaintData_PaintTexture("lipgloss", GetPaintSize(lData.Category), 0, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            m_CategoryList.Add(lData);

            //lipstick
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Lipstick;
            lData.m_IconNormalPath = "Sprite/Category/ico_lipstick_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_lipstick_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipstick";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            lData.PaintData = CreatePaintData_PaintTexture("lipstick", GetPaintSize(lData.Category), 0, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            m_CategoryList.Add(lData);

            //painting
            lData = new TallenorMakeupCategoryData();
            lData.Category = TallenorMakeupCategory.Painting;
            lData.m_IconNormalPath = "Sprite/Category/ico_painting_normal";
            lData.m_IconSelectedPath = "Sprite/Category/ico_painting_focus";
            lData.m_BGNormalPath = "Category/btn_normal";
            lData.m_BGSelectPath = "Category/btn_focus";
            lData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Painting";
            lData.ItemList = ItemList(lData.Category);
            lData.m_ItemGridInfo = GetGridInfo(lData.Category);
            // Painting is the only category with no mask: an empty tag makes
            // CreatePaintData_PaintTexture store an empty mask path. It is also the only one that
            // passes paint layer id 1 instead of 0, and its brush is 128x128.
            lData.PaintData = CreatePaintData_PaintTexture(string.Empty, GetPaintSize(lData.Category), 1, false, true);
            lData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            m_CategoryList.Add(lData);
        }

        /// <summary>
        /// Each category's items are numbered from 0 in m_Index, in the order they are added. Each
        /// item lists one or more icon paths, and some also name a texture path. Dictionary.Add
        /// throws on a repeated key, so each category may be added only once per call.
        /// </summary>
        private void InitItemData()
        {
            if(m_ItemDatas == null){
                m_ItemDatas = new Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>>();
            }

            //cheek
            List<TallenorMakeupItemData> lDatas = new List<TallenorMakeupItemData>();
            TallenorMakeupItemData lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            // Cheek items carry two icon paths each, a swatch sprite followed by a brush sprite,
            // with matching numbers from 01 to 06.
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_01", "Sprite/cheek/makeup_cheek_brush_01"};
            lDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_02", "Sprite/cheek/makeup_cheek_brush_02"};
            lDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 2;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_03", "Sprite/cheek/makeup_cheek_brush_03"};
            lDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 3;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_04", "Sprite/cheek/makeup_cheek_brush_04"};
            lDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 4;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_05", "Sprite/cheek/makeup_cheek_brush_05"};
            lDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 5;
            lItemData.Category = TallenorMakeupCategory.Cheek;
            lItemData.m_IconPaths = new string[]{"Sprite/cheek/makeup_cheek_06", "Sprite/cheek/makeup_cheek_brush_06"};
            lDatas.Add(lItemData);

            // Cheek is the only category with six items; every other category below has two.
            m_ItemDatas.Add(TallenorMakeupCategory.Cheek, lDatas);

            //eyebrow
            List<TallenorMakeupItemData> eyebrowDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Eyebrow;
            // Eyebrow, eyelash and eyeline items have a single icon path and no texture path.
            lItemData.m_IconPaths = new string[]{"Sprite/eyebrow/makeup_eyebrow_01"};
            eyebrowDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Eyebrow;
            lItemData.m_IconPaths = new string[]{"Sprite/eyebrow/makeup_eyebrow_02"};
            eyebrowDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Eyebrow, eyebrowDatas);

            //eyecolor
            List<TallenorMakeupItemData> eyecolorDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Eyecolor;
            lItemData.m_IconPaths = new string[]{"Sprite/eyecolor/makeup_eyecolor_01"};
            // Eye colour items name a texture as well as an icon; the texture path sits under
            // "texture/eye/".
            lItemData.m_TexturePath = "texture/eye/eyecolor_001";
            eyecolorDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Eyecolor;
            lItemData.m_IconPaths = new string[]{"Sprite/eyecolor/makeup_eyecolor_02"};
            lItemData.m_TexturePath = "texture/eye/eyecolor_002";
            eyecolorDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Eyecolor, eyecolorDatas);

            //eyelash
            List<TallenorMakeupItemData> eyelashDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Eyelash;
            lItemData.m_IconPaths = new string[]{"Sprite/eyelash/makeup_eyelash_01"};
            eyelashDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Eyelash;
            lItemData.m_IconPaths = new string[]{"Sprite/eyelash/makeup_eyelash_02"};
            eyelashDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Eyelash, eyelashDatas);

            //eyeline
            List<TallenorMakeupItemData> eyelineDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Eyeline;
            lItemData.m_IconPaths = new string[]{"Sprite/eyeline/makeup_eyeline_01"};
            eyelineDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Eyeline;
            lItemData.m_IconPaths = new string[]{"Sprite/eyeline/makeup_eyeline_02"};
            eyelineDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Eyeline, eyelineDatas);

            //eyeshadow
            List<TallenorMakeupItemData> eyeshadowDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Eyeshadow;
            // The second icon path for eyeshadow, and for lip gloss below, is under "Item/" rather
            // than "Sprite/", unlike the cheek brush icons.
            lItemData.m_IconPaths = new string[]{"Sprite/eyeshadow/makeup_eyeshadow_01","Item/eyeshadow/makeup_eyeshadow_brush_01"};
            eyeshadowDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Eyeshadow;
            lItemData.m_IconPaths = new string[]{"Sprite/eyeshadow/makeup_eyeshadow_02","Item/eyeshadow/makeup_eyeshadow_brush_02"};
            eyeshadowDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Eyeshadow, eyeshadowDatas);

            //lipgloss
            List<TallenorMakeupItemData> lipglossDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Lipgloss;
            lItemData.m_IconPaths = new string[]{"Sprite/lip_gloss/makeup_lip_gloss_01", "Item/lip_gloss/makeup_lip_brush_01"};
            // Lip gloss, lipstick and painting items also set m_TexturePath, each under a folder
            // named for its category.
            lItemData.m_TexturePath = "texture/lipgloss/lipgloss_001";
            lipglossDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Lipgloss;
            lItemData.m_IconPaths = new string[]{"Sprite/lip_gloss/makeup_lip_gloss_02", "Item/lip_gloss/makeup_lip_brush_02"};
            lItemData.m_TexturePath = "texture/lipgloss/lipgloss_002";
            lipglossDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Lipgloss, lipglossDatas);

            //lipstick
            List<TallenorMakeupItemData> lipstickDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Lipstick;
            lItemData.m_IconPaths = new string[]{"Sprite/lipstick/makeup_lipstick_01"};
            lItemData.m_TexturePath = "texture/lipstick/lipstick_001";
            lipstickDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Lipstick;
            lItemData.m_IconPaths = new string[]{"Sprite/lipstick/makeup_lipstick_02"};
            lItemData.m_TexturePath = "texture/lipstick/lipstick_002";
            lipstickDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Lipstick, lipstickDatas);

            //painting
            List<TallenorMakeupItemData> paintingDatas = new List<TallenorMakeupItemData>();
            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 0;
            lItemData.Category = TallenorMakeupCategory.Painting;
            lItemData.m_IconPaths = new string[]{"Sprite/painting/makeup_painting_01"};
            // Painting items pair one icon with a texture; the painting category itself has no
            // mask path.
            lItemData.m_TexturePath = "texture/painting/painting_001";
            paintingDatas.Add(lItemData);

            lItemData = new TallenorMakeupItemData();
            lItemData.m_Index = 1;
            lItemData.Category = TallenorMakeupCategory.Painting;
            lItemData.m_IconPaths = new string[]{"Sprite/painting/makeup_painting_02"};
            lItemData.m_TexturePath = "texture/painting/painting_002";
            paintingDatas.Add(lItemData);

            m_ItemDatas.Add(TallenorMakeupCategory.Painting, paintingDatas);
        }

        /// <summary>
        /// Builds a new settings object on each call, so no two brush-painting categories share
        /// one. Every brush uses "brush/brush"; only the mask, size, layer id, colour blending and
        /// face-to-camera flag vary. The defaults give layer 0, no colour blending and turning to
        /// face the camera, and every call in InitCategoryData passes false and true for the last
        /// two.
        /// </summary>
        protected TallenorMakeupCategoryPaintData_PaintTexture CreatePaintData_PaintTexture(string maskTag, Vector2 brushSize, int paintLayerId = 0, bool blendColor = false, bool faceToCamera = true)
        {
            TallenorMakeupCategoryPaintData_PaintTexture PaintData = new TallenorMakeupCategoryPaintData_PaintTexture();
            PaintData.paintBrushPath = "brush/brush";
            // IsNullOrEmpty treats null and "" alike, so either one leaves the mask path empty
            // instead of producing "mask/_mask".
            if(string.IsNullOrEmpty(maskTag)){
                PaintData.paintMaskPath = string.Empty;
            }
            else{
                // The tag is used as given, case included: "lipstick" gives "mask/lipstick_mask".
                PaintData.paintMaskPath = "mask/" + maskTag + "_mask";
            }

            PaintData.paintLayerId = paintLayerId;
            PaintData.BrushSize = brushSize;
            PaintData.paintBlendColor = blendColor;
            PaintData.faceToCameraWhenPaint = faceToCamera;

            return PaintData;
        }

        /// <summary>
        /// Returns the brush size in the units the paint settings expect. It is only called for
        /// categories that use brush painting, so Eyebrow and Eyecolor would get 128x128 here but
        /// never ask.
        /// </summary>
        protected virtual Vector2 GetPaintSize(TallenorMakeupCategory category)
        {
            switch(category){
                case TallenorMakeupCategory.Eyelash:
                case TallenorMakeupCategory.Eyeshadow:
                    // Eyelash and eyeshadow share the smaller 80x80 brush.
                    return new Vector2(80, 80);
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    // The lip cases return the same 80x80 as the eye cases above; they are
                    // separate groups but give equal values.
                    return new Vector2(80, 80);
            }

            // Every other category falls through to 128x128: in practice Cheek, Eyeline and
            // Painting.
            return new Vector2(128, 128);
        }

        /// <summary>
        /// Builds a new GridInfo for each call, with layout values for the category's item grid.
        /// Every case uses a cell width of 168 and padding of 25 at top and bottom (RectOffset
        /// takes left, right, top, bottom); only cell height and vertical spacing change.
        /// </summary>
        protected virtual GridInfo GetGridInfo(TallenorMakeupCategory category)
        {
            GridInfo result;
            result = new GridInfo();
            switch(category){
                case TallenorMakeupCategory.Eyeline:
                    // Eyeline has the shortest cells after lip gloss at 115 high, with no gap
                    // between rows.
                    result.padding = new RectOffset(0, 0, 25, 25);
                    result.cellSize = new Vector2(168, 115);
                    result.spacing = new Vector2(0, 0);
                    break;

                case TallenorMakeupCategory.Lipstick:
                    result.padding = new RectOffset(0, 0, 25, 25);
                    // Lipstick cells are 135 high with no row gap.
                    result.cellSize = new Vector2(168, 135);
                    result.spacing = new Vector2(0, 0);
                    break;

                case TallenorMakeupCategory.Lipgloss:
                    result.padding = new RectOffset(0, 0, 25, 25);
                    result.cellSize = new Vector2(168, 118);
                    // Lip gloss is the only category with a 20-unit gap between rows; with
                    // 118-high cells each row takes 138 units.
                    result.spacing = new Vector2(0, 20);
                    break;

                case TallenorMakeupCategory.Cheek:
                case TallenorMakeupCategory.Painting:
                    // Cheek and painting use 160-high cells with a 10-unit row gap, the same
                    // values as the default branch.
                    result.padding = new RectOffset(0, 0, 25, 25);
                    result.cellSize = new Vector2(168, 160);
                    result.spacing = new Vector2(0, 10);
                    break;

                case TallenorMakeupCategory.Eyelash:
                // Eyebrow, Eyecolor and Eyeshadow have no case of their own and reach this
                // default, as does any category added later without its own case.
                default:
                    result.padding = new RectOffset(0, 0, 25, 25);
                    result.cellSize = new Vector2(168, 160);
                    result.spacing = new Vector2(0, 10);
                    break;
            }

            return result;
        }
    }
}
