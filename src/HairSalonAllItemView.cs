using UnityEngine;
using TabTale;

/// <summary>
/// The tool tray of the chosen character: the shampoo, the shower and the dryer, one at a time,
/// each shown once the one before reports its step complete; then the comb and the style panel,
/// and a drag turns her.
/// </summary>
public class HairSalonAllItemView : GameView
{
    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }

    [SerializeField]
    private HairSalonShampooView m_Shampoo;

    [SerializeField]
    private HairSalonShowerView m_Shower;

    [SerializeField]
    private HairSalonDirerView m_Direr;

    [SerializeField]
    private HairSalonCombView m_Comb;

    [SerializeField]
    private HairSalonUIControl m_UIControl;

    [SerializeField]
    private HairSalonRotateControl m_RotateControl;

    private HairSalonRoleControl m_RoleControl;

    private HairSalonBaseItem[] Tools
    {
        get
        {
            return new HairSalonBaseItem[] { m_Shampoo, m_Shower, m_Direr, m_Comb };
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        toNextStepSignal.AddListener(OnToNextStep);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        toNextStepSignal.RemoveListener(OnToNextStep);
    }

    /// <summary>
    /// Starts the washing of the current character with clean hair and the shampoo.
    /// </summary>
    public void Play()
    {
        HairSalonData.Instance.Init();
        Clear();
        foreach (HairSalonBaseItem tool in Tools)
        {
            tool.SetRole(m_RoleControl.CurRole.role);
        }
        ShowTool(m_Shampoo);
    }

    public void Hide()
    {
        ShowTool(null);
        m_UIControl.Hide();
        m_RotateControl.SetRotateEnable(false);
    }

    public void Clear()
    {
        foreach (HairSalonBaseItem tool in Tools)
        {
            tool.Clear();
        }
    }

    void OnToNextStep(HairsalonCategory category)
    {
        HairSalonData.Instance.AddFinishedCategory(category);
        switch (category)
        {
            case HairsalonCategory.Shampoo:
                ShowTool(m_Shower);
                break;
            case HairsalonCategory.Shower:
                // Rinsed hair is wet: the water on her head, and the hair the dryer blows.
                m_RoleControl.AddMoveWater();
                m_RoleControl.AddMoveHair();
                ShowTool(m_Direr);
                break;
            case HairsalonCategory.Direr:
                m_RoleControl.RemoveMoveHair();
                ShowTool(m_Comb);
                m_UIControl.Show();
                m_RotateControl.SetRotateEnable(true);
                break;
        }
    }

    void ShowTool(HairSalonBaseItem shown)
    {
        foreach (HairSalonBaseItem tool in Tools)
        {
            tool.gameObject.SetActive(tool == shown);
        }
    }
}
