/*
 * Drives the character-select step. Play snaps the camera to the far view and listens for taps. A
 * tap that hits a role runs SelectRole: it moves the camera close, swaps backgrounds, hands the
 * role to the scene and re-enables touch. OnReturnRole reverses this and calls Play again. Buttons
 * slide in and out with short tweens, and touch stays off while each transition runs.
 */
using UnityEngine;
using System.Collections;
using System;
using ZenmeNia;
using Game;
using System.Collections.Generic;

public class NailRoleSelectControl :TabTale.GameView {
    NailRoleControl m_RoleControl;
    NailSceneManager m_SceneManager;
    NailUIControl m_UIControl;
    [SerializeField]
    TallenorUINormalButton m_SelectButton;
    [SerializeField]
    TallenorUINormalButton m_MapButton;
    [SerializeField]
    TallenorUINormalButton m_NextButton;
    [SerializeField]
    Transform m_CameraNear;
    [SerializeField]
    Transform m_CameraFar;
    [SerializeField]
    GameObject m_BackgroundNear;
    [SerializeField]
    GameObject m_BackgroundFar;
    [SerializeField]
    GameObject m_Guide;
    [Inject]
    public TapGestureSignal tapSignal { get; set; }
    [Inject]
    public GameGlobalData m_GameData { get; set; }


    List<NailRoleEntity> m_SelectedRoleList = new List<NailRoleEntity>();
    bool m_InterstitialPlayed = false;
    /// <summary>
    /// The tap listener is not added here. Play adds it and OnSceneTap removes it once a role is
    /// hit.
    /// </summary>
    protected override void AddListeners() {

        base.AddListeners();
    }

    protected override void RemoveListeners() {
        base.RemoveListeners();
        tapSignal.RemoveListener(OnSceneTap);
    }
    protected override void Awake() {
        base.Awake();
        m_SceneManager = GetComponent<NailSceneManager>();
        m_UIControl = GetComponent<NailUIControl>();
        m_RoleControl = GetComponent<NailRoleControl>();
    }
    [SerializeField]
    NailSceneManager m_NailSceneManager;
    protected override void Start() {
        base.Start();
        m_Guide.gameObject.SetActive(true);
       // The int overload of Random.Range excludes the upper bound, so id is 0, 1 or 2, which
       // places the guide at x = -330, 0 or 330.
       int id = UnityEngine.Random.Range(0, 3);
        if (id == 0) {
            m_Guide.transform.SetLocal_X(-330);
        } else if (id == 1) {
            m_Guide.transform.SetLocal_X(0);
        } else {
            m_Guide.transform.SetLocal_X(330);
        }
    }
    /// <summary>
    /// Cancels any camera tween before snapping to the far pose, so a running tween cannot move it
    /// afterwards.
    /// </summary>
    public void Play() {
        tapSignal.AddListener(OnSceneTap);
        LeanTween.cancel(Camera.main.gameObject);
        Camera.main.transform.position = m_CameraFar.transform.position;
        Camera.main.transform.localEulerAngles = m_CameraFar.transform.localEulerAngles;
        Camera.main.fieldOfView = 30;
        m_RoleControl.SetSelectState();
    }
    /// <summary>
    /// Taps that hit no role are ignored and the listener stays attached. A hit detaches it, so a
    /// second tap cannot start another selection.
    /// </summary>
    void OnSceneTap(TapGesture pTapGesture) {
        NailRoleEntity role = m_RoleControl.GetTouchRole();
        if (role != null) {
            tapSignal.RemoveListener(OnSceneTap);
            MoveButton(m_MapButton, -65, null);
            MoveButton(m_NextButton, 65, () => {
                m_NextButton.gameObject.SetActive(false);
            });
            m_RoleControl.StopAllCoroutines();
            StartCoroutine(SelectRole(role));
            m_Guide.SetActive(false);
                        
            
            TallenorAudio.PlaySound(Game.TallenorAudioID.Button_Click_01);

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add(CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID), role.role_index.ToString() + " of character selected");
            CCFlurry.LogEvent("Character_Selected_per_Scene_Entry",data);
        }
    }
    IEnumerator SelectRole(NailRoleEntity role) {
        // Touch stays off until the role control's selection coroutine finishes and the near view
        // is set up.
        TallenorMainController.Instance.TouchEnable = false;
        // Roles are counted once each, so tapping the same role twice adds nothing toward the
        // interstitial threshold.
        if (!m_SelectedRoleList.Contains(role)) {
            m_SelectedRoleList.Add(role);
        }
        role.EndShow();       
        yield return m_RoleControl.SetSelectRole(role);
        Camera.main.transform.position = m_CameraNear.transform.position;
        Camera.main.transform.localEulerAngles = m_CameraNear.transform.localEulerAngles;
        Camera.main.fieldOfView = 35;
        MoveButton(m_SelectButton, 65, null);
  
        m_BackgroundFar.SetActive(false);
        m_BackgroundNear.SetActive(true);
        m_SceneManager.SetRole(role);
        m_RoleControl.ShowNail();

        

        m_NailSceneManager.SetCurSceneStatus(GenericSceneStatus.Normal);
        TallenorMainController.Instance.TouchEnable = true;

    }
    
    /// <summary>
    /// Touch is re-enabled only in the map button's tween callback, after the UI hides and the
    /// buttons have moved back.
    /// </summary>
    public void OnReturnRole() {
        TallenorMainController.Instance.TouchEnable = false;
        MoveButton(m_SelectButton, -65);
        m_UIControl.Hide(() => {
            m_NextButton.gameObject.SetActive(true);
            // The next button is placed at x = 65 before sliding to -65, so it slides in from the
            // same side it left by.
            m_NextButton.transform.SetLocal_X(65);
            MoveButton(m_NextButton, -65);
            MoveButton(m_MapButton, 65, () => {
                // The interstitial shows at most once per instance, and only after at least two
                // distinct roles have been selected.
                if (!m_InterstitialPlayed && m_SelectedRoleList.Count >= 2) {
                    StartCoroutine(ZenmeNia.TallenorMainController.AdsControl.showInterstitial());
                    m_InterstitialPlayed = true;
                }
                m_NailSceneManager.SetCurSceneStatus(GenericSceneStatus.SelectCharacter);
                ZenmeNia.TallenorMainController.Instance.TouchEnable = true;
            });
            Play();           
            m_BackgroundFar.SetActive(true);
            m_BackgroundNear.SetActive(false);
        });
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Scene", CCFlurry.GetFlurrySceneName(m_GameData.CurSceneID));
        CCFlurry.LogEvent("Back_to_Character_Selection", data);
    }
    /// <summary>
    /// Returns without tweening or calling onFinished when the button is inactive. Otherwise the
    /// button is disabled for the 0.3 s move, and any earlier tween on it is cancelled so that
    /// moves do not overlap.
    /// </summary>
    void MoveButton(TallenorUINormalButton button, float pos_x, Action onFinished = null) {
        if (!button.gameObject.activeSelf)
            return;
        button.enabled = false;
        LeanTween.cancel(button.gameObject);
        LeanTween.moveLocalX(button.gameObject, pos_x, 0.3f).setOnComplete(() => {
            button.enabled = true;
            if (onFinished != null)
                onFinished();
        });
    }

}
