/*
 * Drives the character-select step. It waits for a tap on a role, zooms the camera in and opens
 * the hair item plate, and on return it reverses those steps. Touch input is off during each
 * transition and comes back on in the final tween callback. The tap listener is added only by Play
 * and removed once a role is chosen, so a tap cannot start a second selection mid-transition.
 * Analytics events and a one-time interstitial are fired along the way.
 */
using UnityEngine;
using ZenmeNia;
using Game;
using System.Collections.Generic;
using System;
using System.Collections;
using TabTale;

public class HairsalonRoleSelectControl : GameView
{
    [Inject]
    public TapGestureSignal tapSignal { get; set; }
    [Inject]
    public GameGlobalData m_GameData { get; set; }

    private HairSalonRoleControl m_RoleControl;
    [SerializeField]
    private GameHairSalonScenceManager m_HairSalonSceneManager;
    [SerializeField]
    private HairSalonAllItemView m_PlateControl;
    [SerializeField]
    private TallenorUINormalButton m_SelectButton = null;
    [SerializeField]
    private TallenorUINormalButton m_MapButton = null;
    [SerializeField]
    private TallenorUINormalButton m_NextButton = null;
    [SerializeField]
    private GameObject m_Guide;

    /// <summary>
    /// The interstitial shows at most once, after two distinct roles have been chosen.
    /// </summary>
    bool m_InterstitialPlayed = false;
    List<HairSalonRoleEntity> m_SelectedRoleList = new List<HairSalonRoleEntity>();

    /// <summary>
    /// The tap listener is added by Play, not here.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        tapSignal.RemoveListener(OnSceneTap);
    }

    protected override void Awake()
    {
        base.Awake();
        m_RoleControl = GetComponentInParent<HairSalonRoleControl>();
    }

    protected override void Start()
    {
        base.Start();

        m_Guide.gameObject.SetActive(true);
        // Range with int bounds excludes 3, so the guide lands at x -380, 0 or 380.
        int slot = UnityEngine.Random.Range(0, 3);
        if (slot == 0)
        {
            m_Guide.transform.SetLocal_X(-380);
        }
        else if (slot == 1)
        {
            m_Guide.transform.SetLocal_X(0);
        }
        else
        {
            m_Guide.transform.SetLocal_X(380);
        }
    }

    /// <summary>
    /// Subscribes to taps, resets the roles to the select layout, and puts the camera at the wide
    /// position that OnReturnRole tweens back to.
    /// </summary>
    public void Play()
    {
        tapSignal.AddListener(OnSceneTap);
        m_RoleControl.SetSelectState();
        Camera.main.transform.localPosition = new Vector3(-0.03f, 1.068f, -1.436f);
    }
    void OnSceneTap(TapGesture pTapGesture)
    {
        HairSalonRoleEntity roleEntity = m_RoleControl.GetTouchRole();
        if (roleEntity != null)
        {
            m_RoleControl.SetSelectRole(roleEntity);
            if(!m_SelectedRoleList.Contains(roleEntity))
            {
                m_SelectedRoleList.Add(roleEntity);
            }

            StartCoroutine(OnTapRole());
            TallenorAudio.PlaySound(TallenorAudioID.Button_Click_01);

            Dictionary<string, object> parms = new Dictionary<string, object>();
            parms.Add(CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID), roleEntity.role_index.ToString() + " of character selected");
            CCFlurry.LogEvent("Character_Selected_per_Scene_Entry", parms);
        }
    }

    /// <summary>
    /// Slides the map and next buttons out, turns the role to face 180 degrees, waits 0.5 s, then
    /// zooms in. Only when the zoom ends does the role get its salon animation, a refreshed hair
    /// origin and a preview of shape 1.
    /// </summary>
    IEnumerator OnTapRole()
    {
        TallenorMainController.Instance.TouchEnable = false;
        m_Guide.SetActive(false);
        MoveButton(m_MapButton, -65f);

        MoveButton(m_NextButton, 65f, () => 
        { 
            m_NextButton.gameObject.SetActive(false);
        });
        tapSignal.RemoveListener(OnSceneTap);

        LeanTween.rotateLocal(m_RoleControl.CurRole.role.gameObject, Vector3.up * 180.0f, .3f);

        yield return new WaitForSeconds(0.5f);

        LeanTween.moveLocal(Camera.main.gameObject, new Vector3(-0.03f, 1.01f, -0.94f), .6f)
            .setOnComplete(() =>
            {
                m_RoleControl.CurRole.SetHairAnimation();
                // UpdateHairOrigin runs before the preview, and the preview passes false, so
                // hair_updated stays false until the player commits a change.
                m_RoleControl.CurRole.UpdateHairOrigin();
                m_RoleControl.CurRole.SetHairShape(1, false);

                LeanTween.rotateLocal(m_RoleControl.CurRole.role.gameObject, Vector3.zero, .5f);
                m_PlateControl.Play();

                MoveButton(m_SelectButton, 65f);

                m_HairSalonSceneManager.SetCurSceneStatus(GenericSceneStatus.Normal);
                TallenorMainController.Instance.TouchEnable = true;
            });
    }

    /// <summary>
    /// Reverses OnTapRole. Play, called in the camera callback, re-subscribes taps and runs
    /// SetSelectState a second time.
    /// </summary>
    public void OnReturnRole()
    {
        TallenorMainController.Instance.TouchEnable = false;

        m_PlateControl.Hide();
        m_PlateControl.Clear();
        MoveButton(m_SelectButton, -65f);

        LeanTween.rotateLocal(m_RoleControl.CurRole.role.gameObject, Vector3.up * 180.0f, .5f);
        m_RoleControl.SetSelectState();

        LeanTween.moveLocal(Camera.main.gameObject, new Vector3(-0.03f, 1.068f, -1.436f), .6f).setOnComplete(() => 
        {
            Play();
            // The next button was deactivated on selection, and MoveButton skips inactive buttons.
            // So the button is activated and put back at 65 before it slides in.
            m_NextButton.gameObject.SetActive(true);
            m_NextButton.transform.SetLocal_X(65);
            MoveButton(m_NextButton, -65f);
            MoveButton(m_MapButton, 65f, () =>
            {
                if (!m_InterstitialPlayed && m_SelectedRoleList.Count >= 2)
                {
                    StartCoroutine(TallenorMainController.AdsControl.showInterstitial(null));
                    m_InterstitialPlayed = true;
                }
                m_HairSalonSceneManager.SetCurSceneStatus(GenericSceneStatus.SelectCharacter);
                TallenorMainController.Instance.TouchEnable = true;
            });

        });

        Dictionary<string, object> parms = new Dictionary<string, object>();
        parms.Add("Scene", CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID));
        CCFlurry.LogEvent("Back_to_Character_Selection", parms);
    }

    /// <summary>
    /// Leaves inactive buttons alone. Otherwise it disables the button and cancels any running
    /// tween on it so the new move takes over. When the 0.3 s move ends, the button is re-enabled
    /// and onFinished runs.
    /// </summary>
    void MoveButton(TallenorUINormalButton button, float pos_x, Action onFinished = null)
    {
        if (!button.gameObject.activeSelf)
        {
            return;
        }
        button.enabled = false;
        LeanTween.cancel(button.gameObject);
        LeanTween.moveLocalX(button.gameObject, pos_x, 0.3f).setOnComplete(() =>
        {
            button.enabled = true;
            if (null != onFinished)
            {
                onFinished();
            }
        });
    }
}
