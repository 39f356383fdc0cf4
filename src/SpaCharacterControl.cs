/*
 * Builds and drives a spa character and the paint canvases on its head. Init creates a temporary
 * role under this object, then fits it with a towel, a capsule collider, a swapped head shader and
 * an animation component, resets shared SpaData progress, and builds two paint kits on the head
 * material. The main kit's layers are prefilled with pimple stamps and full-face category masks.
 * The detail kit starts transparent. Tool buttons later call the Init* methods to reconfigure a
 * kit and EraseTextures to reset a layer. Every method that touches the kits, the round brush or
 * the head collider needs Init to have finished first.
 */
using UnityEngine;
using ZenmeNia;
using System.Collections.Generic;
using Game;

public class SpaCharacterControl : TabTale.GameView {
    [Inject]
    public TallenorRoleControl roleControl {
        get;
        set;
    }
    [Inject]
    public GameGlobalData gameGlobalData {
        get;
        set;
    }
    private TallenorRoleEntity role;

    public TallenorRoleEntity Character {
        get { return role; }
    }

    /// <summary>
    /// Replaced by an empty list on every Init call and null before the first one.
    /// </summary>
    public List<SpaCategory> finishList;

    private SpaData m_SpaData;
    private TallenorMakeupPaintKit m_MainPaintKit;
    private TallenorMakeupPaintKit m_DetailPaintKit;
    public TallenorMakeupPaintKit MainPaintKit {
        get { return m_MainPaintKit; }
    }

    public TallenorMakeupPaintKit DetailPaintKit {
        get { return m_DetailPaintKit; }
    }

    private TallenorMakeupBrush m_RoundBrush;

    private MeshCollider m_HeadCollider;

    public MeshCollider HeadCollider {
        get { return m_HeadCollider; }
    }

    [HideInInspector]
    public CCCharacterAnimation spaAnimtion;

    /// <summary>
    /// InitCharacter reads this when it places the role, so it must be set before Init for the role
    /// to start at this rotation.
    /// </summary>
    [HideInInspector]
    public Vector3 oriEulerAngles;

    /// <summary>
    /// Both kits are created inside Init, so calling this earlier dereferences null fields.
    /// </summary>
    public void Clear() {
        // 清除涂鸦画布的Texture
        m_MainPaintKit.CleanTexture();
        m_DetailPaintKit.CleanTexture();
    }

    /// <summary>
    /// SpaData must be cached first because InitCharacter plays an animation from it and
    /// PaintPimples reads its pimple positions. The round brush is built after the kits, so
    /// InitCleaner, InitPimple, InitConcealer and InitPouch need Init to have returned.
    /// </summary>
    public void Init(Vector3 pos, string name, GameRoleID roldID) {
        m_SpaData = SpaData.Instance;

        finishList = new List<SpaCategory>();

        InitCharacter(pos, name, roldID);

        // The brush keeps its own TallenorMakeupBrush; the loaded texture is released right after it
        // is wrapped, so nothing else may hold this asset reference.
        Texture2D brush = Resources.Load<Texture2D>("brush/brush");
        m_RoundBrush = new TallenorMakeupBrush(brush);
        Resources.UnloadAsset(brush);
    }

    private void InitCharacter(Vector3 pos, string charName, GameRoleID roldID)
    {
        // The same charName also builds the towel item and animator names. For example, "A" gives
        // "towel_A" and "SpaA_Animator".
        role = roleControl.CreateTempRole(gameGlobalData.GetRoleConfigID(roldID), charName);
        // 角色Role Entity数据初始化
        role.transform.SetParent(transform);
        role.transform.localPosition = pos;

        // CharName transform 属性
        role.transform.localEulerAngles = oriEulerAngles;

        // 盖上小毛巾
        // SpaTowel
        role.Dress.AddDressItem(string.Format("towel_{0}", charName));

        // 创建角色碰撞盒data数据定型
        CapsuleCollider capsuleCollider = role.gameObject.AddComponent<CapsuleCollider>();
        // The capsule is sized in the role's local space: 1.8 tall with radius 0.25, its centre
        // raised 0.82.
        capsuleCollider.center = new Vector3(0, 0.82f, 0);
        capsuleCollider.radius = 0.25f;
        capsuleCollider.height = 1.8f;

        // Renderer.material returns this renderer's own material instance, so the shader swap and
        // texture changes do not reach other users of the shared material.
        Material headMaterial = role.Body.GetRenderer(TallenorRoleRendererID.Head).material;
        headMaterial.shader = Shader.Find("CUSTOM/Surface/Rim Wrapped Light Detail (3 Layer) SPA");
        headMaterial.SetTexture("_DetailTex2", null);
        headMaterial.SetFloat("_RimPower", 4.0f);

        // 创建动作组件建议在好AnimationData，对应的控制器文件
        spaAnimtion = TallenorLoad.GetOrAddComponent<CCCharacterAnimation>(role.gameObject);
        spaAnimtion.SetAnimationData(new SpaAnimationData());
        spaAnimtion.SetAnimatorController(string.Format("Spa{0}_Animator", charName));

        spaAnimtion.Play(m_SpaData.CA_Spa_Standby);

        // SetEyeOpenEnable later turns this auto-switching off and on around each drag.
        spaAnimtion.SetAutoSwithEnable(true);

        // Pimple, pouch and concealer progress live in the shared SpaData, so they are cleared
        // before this character's layers are painted.
        SpaData.Instance.InitPimpleData();
        SpaData.Instance.m_PouchData.Clear();
        SpaData.Instance.m_ConcealerData.Clear();
        InitSpaPaintTextures(role);
    }

    /// <summary>
    /// 正脸蜜罐涂鸦画布
    /// </summary>/// <param name="role"></param>
    private void InitSpaPaintTextures(TallenorRoleEntity role)
    {
        GameObject headObj = role.Body.GetRenderer(TallenorRoleRendererID.Head).gameObject;
        SkinnedMeshRenderer headRenderer = headObj.GetComponentInChildren<SkinnedMeshRenderer>();

        // --------------------- LAYER 2.0 ----- 细节材质涂鸦画布（清洁面部时覆盖在主涂鸦画布上层）

        m_DetailPaintKit = new TallenorMakeupPaintKit(headRenderer.material, "_DetailTex1", 512, 512, new Color(1f, 1f, 1f, 0f));

        // --------------------- LAYER 1.0 ----- 主材质涂鸦画布

        m_MainPaintKit = new TallenorMakeupPaintKit(headRenderer.gameObject);
        m_MainPaintKit.IsEraseMode = false;

        // A white mask leaves the whole canvas open to painting.
        m_MainPaintKit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);

        // PaintSpaTextures only resizes the kit's current brush and never sets one, so the brush
        // installed by PaintPimples must already be in place.
        PaintPimples();

        PaintSpaTextures(SpaCategory.Cleanser);

        PaintSpaTextures(SpaCategory.Mask);

        PaintSpaTextures(SpaCategory.Nosestrip);

        PaintSpaTextures(SpaCategory.Steam);

        PaintSpaTextures(SpaCategory.Pouch);

        PaintSpaTextures(SpaCategory.Concealer);

        // 添加碰撞盒
        MeshCollider collider = headRenderer.GetComponent<MeshCollider>();
        if (collider == null)
        {
            collider = headRenderer.gameObject.AddComponent<MeshCollider>();
            collider.sharedMesh = headRenderer.sharedMesh;
        }
        m_HeadCollider = collider;
    }

    /// <summary>
    /// The same pimple positions are stamped twice: once with one texture on the Pimple layer and
    /// once with another on the PimpleSwab layer. Each position gets its own Paint/PaintEnd pair,
    /// so every stamp is a separate 16x16 stroke rather than a line joining neighbouring pimples.
    /// </summary>
    private void PaintPimples()
    {
        // --------------------- LAYER 3.0 ----- 痘痘材质涂鸦画布

        // 痘痘渲染 默认为纯白 内存曝光
        string name = "Spa/pimple_001";
        Texture2D pattern2 = Resources.Load(name, typeof(Texture)) as Texture2D;
        Texture2D pattern = Texture2D.whiteTexture;
        m_MainPaintKit.SetCurrentCanvasLayer(SpaCategory.Pimple.GetPaintLayer());

        m_MainPaintKit.CurrentBrush = new TallenorMakeupBrush(pattern2);
        m_MainPaintKit.CurrentPattern = new TallenorMakeupPattern(pattern2, TallenorMakeupPattern.FillMode.BrushArea);
        m_MainPaintKit.CurrentBrush.Size = new Vector2(16, 16);

        // An empty position array leaves the layer unpainted.
        int count = m_SpaData.m_PimplePos.Length;
        for (int i = 0; i < count; i++)
        {
            m_MainPaintKit.Paint(m_SpaData.m_PimplePos[i]);
            m_MainPaintKit.PaintEnd();
        }
        Resources.UnloadAsset(pattern2);

        // --------------------- LAYER X.0 ----- 创建一个含有痘痘数据的退黑头纸画布
        name = "Spa/pimple_002";

        pattern2 = Resources.Load(name, typeof(Texture)) as Texture2D;
        pattern = Texture2D.whiteTexture;
        m_MainPaintKit.SetCurrentCanvasLayer(SpaCategory.PimpleSwab.GetPaintLayer());
        m_MainPaintKit.CurrentBrush = new TallenorMakeupBrush(pattern2);
        m_MainPaintKit.CurrentPattern = new TallenorMakeupPattern(pattern2, TallenorMakeupPattern.FillMode.BrushArea);
        m_MainPaintKit.CurrentBrush.Size = new Vector2(16, 16);

        count = m_SpaData.m_PimplePos.Length;
        for (int i = 0; i < count; i++)
        {
            m_MainPaintKit.Paint(m_SpaData.m_PimplePos[i]);
            m_MainPaintKit.PaintEnd();
        }

        Resources.UnloadAsset(pattern2);
        pattern2 = null;
    }

    /// <summary>
    /// Fills one category's layer with its mask texture in a single dab. The brush is set to twice
    /// the screen width and placed at UV centre (0.5, 0.5). For example, a 1080-wide screen gives a
    /// 2160 brush, which covers the whole canvas.
    /// </summary>
    private void PaintSpaTextures(SpaCategory category)
    {
        Texture2D pattern2 = Resources.Load(category.GetMaskName(), typeof(Texture)) as Texture2D;
        m_MainPaintKit.SetCurrentCanvasLayer(category.GetPaintLayer());
        m_MainPaintKit.CurrentPattern = new TallenorMakeupPattern(pattern2, TallenorMakeupPattern.FillMode.CanvasArea);
        m_MainPaintKit.CurrentBrush.SetSize(Screen.width * 2);
        m_MainPaintKit.Paint(new Vector2(0.5f, 0.5f));
        m_MainPaintKit.PaintEnd();

        Resources.UnloadAsset(pattern2);
    }

    #region 首界面清洁说明

    /// <summary>
    /// Only the mask and brush are set here. SpaCleanserButton sets the layer, mode, brush size and
    /// pattern on each press.
    /// </summary>
    public void InitCleaner()
    {
        m_DetailPaintKit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);
        m_DetailPaintKit.CurrentBrush = m_RoundBrush;
    }

    /// <summary>
    /// No layer is selected here, so erasing acts on whichever main-kit layer was current last.
    /// </summary>
    public void InitPimple()
    {
        m_MainPaintKit.IsEraseMode = true;
        m_MainPaintKit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);
        m_MainPaintKit.CurrentBrush = m_RoundBrush;
        m_MainPaintKit.CurrentBrush.Size = new Vector2(32, 32);
    }

    public void InitConcealer()
    {
        m_MainPaintKit.IsEraseMode = true;
        m_MainPaintKit.SetCurrentCanvasLayer(SpaCategory.Concealer.GetPaintLayer());
        m_MainPaintKit.CurrentBrush = m_RoundBrush;
        m_MainPaintKit.CurrentBrush.SetSize(32);
    }

    public void InitPouch()
    {
        m_MainPaintKit.IsEraseMode = true;
        m_MainPaintKit.SetCurrentCanvasLayer(SpaCategory.Pouch.GetPaintLayer());
        m_MainPaintKit.CurrentBrush = m_RoundBrush;
        m_MainPaintKit.CurrentBrush.Size = new Vector2(32, 32);
    }

    /// <summary>
    /// The reset layer stays current on the main kit afterwards.
    /// </summary>
    public void EraseTextures(SpaCategory category)
    {
        m_MainPaintKit.SetCurrentCanvasLayer(category.GetPaintLayer());
        m_MainPaintKit.ResetCurrentLayer();
    }

    #endregion
    #region 蜜罐面部数据处理
    /// <summary>
    /// The red debug line is only a visual aid. The result comes from a separate collider test
    /// using the main camera.
    /// </summary>
    public bool IsTouchFace(Vector3 screenPos)
    {
        RaycastHit hitInfo = CCCollider.GetColliderHit(m_HeadCollider, screenPos);
        Debug.DrawLine(Camera.main.transform.position, hitInfo.point, Color.red, 1.0f);

        return CCCollider.IsTouchCollider(Camera.main, m_HeadCollider, screenPos);
    }

    public void PlayFaceEffect()
    {
        // The particle is parented to this object's parent at a fixed local offset and rotation,
        // and nothing here destroys it.
        GameObject g = TallenorLoad.Instantiate("particle_spa_face", transform.parent.transform, TallenorLoad.TransStayOption.Non);
        g.transform.localPosition = new Vector3(0.284f, 1.148f, 0.306f);
        g.transform.localEulerAngles = new Vector3(-90, 1, 0);
        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07);
    }

    public void FaceToCamera()
    {
        // Rotates the role toward the fixed vector (0, 1, 0) over 0.3 seconds with linear easing.
        CCAction.RotateTo(role.gameObject, new Vector3(0.0f, 1.0f, .0f), 0.3f, LeanTweenType.linear);
    }

    /// <summary>
    /// Caches the eye state so an animation plays only on a real change. Calling
    /// SetEyeOpenEnable(false) twice plays CloseEyes once, but updates auto-switching both times.
    /// </summary>
    private bool IsEyeOpen = true;
    public void SetEyeOpenEnable(bool enable)
    {
        spaAnimtion.SetAutoSwithEnable(enable);
        if (IsEyeOpen == enable)
            return;
        
        IsEyeOpen = enable;

        if (enable) spaAnimtion.Play(m_SpaData.CA_Spa_Openeyes);
        else spaAnimtion.Play(m_SpaData.CA_Spa_CloseEyes);
    }

    #endregion
    #region 指导渲染
    [SerializeField]
    private SpaGuide m_PimpleGuide;

    [SerializeField]
    private SpaGuide m_PouchGuide;

    /// <summary>
    /// Any category other than Pimple and PimpleSwab shows the guide with whatever state it last
    /// had.
    /// </summary>
    public void ShowPimpleGuide(SpaCategory category)
    {
        if (category == SpaCategory.Pimple)
        {
            m_PimpleGuide.InitState(m_PimpleData);
        }
        else if (category == SpaCategory.PimpleSwab)
        {
            m_PimpleGuide.InitState(m_PimpleSwabData);
        }

        m_PimpleGuide.gameObject.SetActive(true);
    }

    public void HidePimpleGuide()
    {
        m_PimpleGuide.gameObject.SetActive(false);
    }

    public void ShowPouchGuide()
    {
        // Pouch progress comes from the shared SpaData rather than from this class.
        m_PouchGuide.InitState(m_SpaData.m_PouchData.m_FinishedData);
        m_PouchGuide.gameObject.SetActive(true);
    }

    public void HidePouchGuide()
    {
        m_PouchGuide.gameObject.SetActive(false);
    }

    #region 痘痘和清洁纸数据
    // 痘痘担干净数据
    [HideInInspector]
    public List<int> m_PimpleSwabData = new List<int>();

    [HideInInspector]
    public List<int> m_PimpleData = new List<int>();

    /// <summary>
    /// This clears only these two lists. Init resets SpaData's pimple data instead.
    /// </summary>
    public void InitPimpleData()
    {
        m_PimpleSwabData.Clear();
        m_PimpleData.Clear();
    }

    public void AddPimple(int index)
    {
        m_PimpleData.Add(index);
    }

    public void AddPimpleSwab(int index)
    {
        m_PimpleSwabData.Add(index);
    }

    public bool ContainsPimpleSwab(int index)
    {
        return m_PimpleSwabData.Contains(index);
    }

    public bool ContainsPimpleZhen(int index)
    {
        return m_PimpleData.Contains(index);
    }
    #endregion
    #endregion
}
