/*
 * Runs the contest scene in stages. Once an event is chosen, it loads the selected stage and walks
 * the three runway models out and back, with timed camera shots, two poses and a note mini-game.
 * It then plays rounds of rival walk-ins for voting, and at the end replays every walk and hands
 * all roles to the result control. The stages form a chain: OnChooseEventEnd calls InitEnterScene,
 * whose EnterScene coroutine ends in InitVote; ShowVote and HideVote then alternate through OnVote
 * until m_CurIndex reaches VoteCount, and InitShowScore starts ShowCharcterScore. Each stage first
 * copies its inspector marker transforms into position tables indexed by model slot, then by
 * waypoint. Gold and fan gains arrive through injected signals, popup-closed signals drive the way
 * out to the map, and InWalk plus the stored coroutine handles are shared between those handlers
 * and the running coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine;

using TabTale;

namespace Game
{
    /// <summary>
    /// Each lifecycle override here (loading, start, listeners, scene, character setup and cleanup,
    /// Clear) calls its base version, either first or last as written, so keep that placement when
    /// editing.
    /// </summary>
    public class GameContestSceneManage : GameGenericSceneBase
    {
        /// <summary>
        /// Animator controller names, one per model slot. initCharacter gives entry i to model i
        /// and to both rivals in slot i, so a slot's three roles share a controller.
        /// </summary>
        private string[] m_CharacterAnimator;
        /// <summary>
        /// Pose sets. Each entry holds one pose clip per model slot, and EnterScene picks a whole
        /// set at random for each of its two pose stops, so all models pose from the same set.
        /// </summary>
        private List<CCAnimationData[]> m_PosAnimationDatas;
        /// <summary>
        /// Rival outfits shown during voting and results, one per runway model. They are created in
        /// initCharacter and destroyed in cleanCharacter.
        /// </summary>
        private TallenorRoleEntity[] m_CharacterA;
        private TallenorRoleEntity[] m_CharacterB;
        /// <summary>
        /// Found among this object's children in initScene. Its ShowWalkButton and ShowCameraButton
        /// coroutines run during the walks and poses of EnterScene.
        /// </summary>
        private GameNoteMiniGameControl m_NoteMiniGameControl;

        [SerializeField]
        private GameContestChooseEventControl m_ChooseEventControl;
        /// <summary>
        /// Its animation starts in InitEnterScene and is stopped in InitVote and again in
        /// InitShowScore.
        /// </summary>
        [SerializeField]
        private GameContestLightControl m_LightControl;

        /// <summary>
        /// Camera rig. EnterScene and Move parent it to m_Roles[1] so it follows the middle model,
        /// and set its parent to null around turns so the camera does not swing. Clear unparents it
        /// as well.
        /// </summary>
        [SerializeField]
        private Transform m_MainCameraParent;
        /// <summary>
        /// The object is switched on at the start of the walk and by each camera-shot signal, and
        /// off after the final exit walk.
        /// </summary>
        [SerializeField]
        private ParticleSystem m_PhotoEffect;
        [SerializeField]
        private ParticleSystem m_PhotoSceneEffect;

        [SerializeField]
        GameGlodControl GlodControl;
        /// <summary>
        /// Handle to the running PlayFallAni coroutine, or null before the first stumble.
        /// </summary>
        Coroutine m_PlayFallCoroutine;
        [SerializeField]
        private ParticleSystem m_ParticleScene_Fashion;
        [SerializeField]
        GameFansControl FansControl;

        [SerializeField]
        private Transform m_SceneTranParent;

        /// <summary>
        /// Each camera control's Play is run as a coroutine. Only the intro camera is waited for;
        /// the walk, pose and end cameras start on a timer and may overlap.
        /// </summary>
        [SerializeField]
        private GameCameraAniControl m_EnterCamera;
        [SerializeField]
        private GameCameraAniControl m_EndCamera;
        [SerializeField]
        private GameCameraAniControl m_PoseCamera;

        [SerializeField]
        private GameCameraAniControl m_Walk01Camera;
        [SerializeField]
        private GameCameraAniControl m_Walk02Camera;
        [SerializeField]
        private GameCameraAniControl m_Walk03Camera;
        [SerializeField]
        private GameCameraAniControl m_Walk04Camera;
        [SerializeField]
        private GameCameraAniControl m_Walk05Camera;

        /// <summary>
        /// True only during the two timed runway walks in EnterScene. OnGlodAdd plays a stumble for
        /// a zero score only while it is set, so zero scores during poses cause nothing.
        /// </summary>
        private bool InWalk;

        /// <summary>
        /// Start markers, one per model slot. InitWalkPos reads their world positions.
        /// </summary>
        [SerializeField]
        private Transform CharacterPlay01InitTrans;
        [SerializeField]
        private Transform CharacterPlay02InitTrans;
        [SerializeField]
        private Transform CharacterPlay03InitTrans;

        /// <summary>
        /// Exit path markers per slot, walked in order after the last pose. EnterScene faces each
        /// model toward entry 2 first, so every array needs at least three markers.
        /// </summary>
        [SerializeField]
        private Transform[] CharacterPlay01WalkTrans;
        [SerializeField]
        private Transform[] CharacterPlay02WalkTrans;
        [SerializeField]
        private Transform[] CharacterPlay03WalkTrans;

        /// <summary>
        /// Start positions for the three slots, filled by InitWalkPos.
        /// </summary>
        private Vector3[] m_CharacterInitPos;
        /// <summary>
        /// Exit paths: the outer index is the model slot and the inner index is the waypoint.
        /// </summary>
        private Vector3[][] m_CharacterWalkPos;

        /// <summary>
        /// Holds whichever mini-game button coroutine is running, so EnterScene can stop it exactly
        /// when a walk or pose ends.
        /// </summary>
        Coroutine m_WalkButtonCoroutine;
        /// <summary>
        /// Set while the how-to-play popup is open. EnterScene polls it every frame, and
        /// OnPopupClosed clears it for the "HowToPlay" key.
        /// </summary>
        private bool HowToPlayShowing;

        [SerializeField]
        private GameVoteControl m_VoteControl;

        /// <summary>
        /// Handle to the latest ShowVote run, so OnVoteNextBtn can wait for it to finish.
        /// </summary>
        Coroutine m_ShowVoteCoroutine;

        /// <summary>
        /// Index reported by the vote control's latest OnVote call. HideVote and ShowVote compare
        /// it with VoteCount to choose between another round and the results.
        /// </summary>
        int m_CurIndex;
        /// <summary>
        /// True from the start of HideVote until it has launched the next stage.
        /// </summary>
        bool m_HideVote;
        /// <summary>
        /// True while ShowVote is walking a pair in; cleared once they have arrived.
        /// </summary>
        bool m_ShowVote;

        /// <summary>
        /// Markers whose world positions become the starting spots of rivals A and B in each vote
        /// round and in the result walk.
        /// </summary>
        [SerializeField]
        private Transform m_CharacterAStartTrans;
        [SerializeField]
        private Transform m_CharacterBStartTrans;

        /// <summary>
        /// Entry path markers per rival side and slot, used when a vote round begins.
        /// </summary>
        [SerializeField]
        private Transform[] m_CharacterAPlay01VoteStartPathTrans;
        [SerializeField]
        private Transform[] m_CharacterAPlay02VoteStartPathTrans;
        [SerializeField]
        private Transform[] m_CharacterAPlay03VoteStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterBPlay01VoteStartPathTrans;
        [SerializeField]
        private Transform[] m_CharacterBPlay02VoteStartPathTrans;
        [SerializeField]
        private Transform[] m_CharacterBPlay03VoteStartPathTrans;

        /// <summary>
        /// Exit path markers per rival side and slot, used by HideVote.
        /// </summary>
        [SerializeField]
        private Transform[] m_CharacterAPlay01VoteEndPathTrans;
        [SerializeField]
        private Transform[] m_CharacterAPlay02VoteEndPathTrans;
        [SerializeField]
        private Transform[] m_CharacterAPlay03VoteEndPathTrans;

        [SerializeField]
        private Transform[] m_CharacterBPlay01VoteEndPathTrans;
        [SerializeField]
        private Transform[] m_CharacterBPlay02VoteEndPathTrans;
        [SerializeField]
        private Transform[] m_CharacterBPlay03VoteEndPathTrans;

        /// <summary>
        /// World-position copies of the markers above, filled by InitVotePath at the start of
        /// voting.
        /// </summary>
        private Vector3 m_CharacterAStartPos;
        private Vector3 m_CharacterBStartPos;

        private Vector3[][] m_CharacterAVoteStartPathPos;
        private Vector3[][] m_CharacterBVoteStartPathPos;

        private Vector3[][] m_CharacterAVoteEndPathPos;
        private Vector3[][] m_CharacterBVoteEndPathPos;

        /// <summary>
        /// Receives all three role arrays at the end of ShowCharcterScore and shows the outcome.
        /// </summary>
        [SerializeField]
        private GameContestResultControl m_ContestResultControl;

        /// <summary>
        /// Result-stage entry path markers for the rivals, per side and slot.
        /// </summary>
        [SerializeField]
        private Transform[] m_CharacterAPlay01ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterAPlay02ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterAPlay03ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterBPlay01ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterBPlay02ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterBPlay03ResultStartPathTrans;

        /// <summary>
        /// Result-stage entry path markers for the runway models themselves.
        /// </summary>
        [SerializeField]
        private Transform[] m_CharacterPlay01ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterPlay02ResultStartPathTrans;

        [SerializeField]
        private Transform[] m_CharacterPlay03ResultStartPathTrans;

        /// <summary>
        /// World-position copies of the result markers, filled by InitResultPath.
        /// </summary>
        private Vector3[][] m_CharacterAResultStartPathPos;
        private Vector3[][] m_CharacterBResultStartPathPos;
        private Vector3[][] m_CharacterResultStartPathPos;

        /// <summary>
        /// Its animation is started when the result walk-ins begin and stopped once the rivals
        /// stand still.
        /// </summary>
        [SerializeField]
        private GameCameraAniControl m_Result01Camera;

        private static Vector3 CharacterStartPos = new Vector3(2.8f, 0, -2.5f);
        private static Vector3[] CharacterVotePos = new Vector3[] { new Vector3(0.3f, 0, -1.1f), new Vector3(0, 0, -0.5f), new Vector3(-0.4f, 0, -1.1f) };

        /// <summary>
        /// Local start spots for rivals A and B, mirrored on x. initCharacter places new rivals
        /// here, and ShowScore resets them here.
        /// </summary>
        private static Vector3 CharacterAStartPos = new Vector3(2.8f, 0, -2.5f);
        private static Vector3 CharacterBStartPos = new Vector3(-2.8f, 0, -2.5f);
        /// <summary>
        /// Local targets for ShowScore's moves, one per slot, with B mirroring A on x.
        /// </summary>
        private static Vector3[] CharacterAVotePos = new Vector3[] { new Vector3(1.6f, 0, -1.7f), new Vector3(1.2f, 0, -1.1f), new Vector3(1f, 0, -1.7f) };
        private static Vector3[] CharacterBVotePos = new Vector3[] { new Vector3(-1.6f, 0, -1.7f), new Vector3(-1.1f, 0, -1.1f), new Vector3(-1f, 0, -1.7f) };

        private static Vector3 CharacterAEndPos = new Vector3(1.97f, 0, 1.36f);
        private static Vector3 CharacterBEndPos = new Vector3(-1.97f, 0, 1.36f);

        /// <summary>
        /// Number of vote rounds. HideVote starts another ShowVote only while m_CurIndex is below
        /// 5, and ShowVote shows the vote button only under the same test.
        /// </summary>
        private static int VoteCount = 5;
        private static float VoteStartWalkTime = 3;

        /// <summary>
        /// Outer size of every per-slot path table. The init methods fill exactly slots 0, 1 and 2.
        /// </summary>
        private static int PlayerCount = 3;

        /// <summary>
        /// Local camera position and rotation, tweened to over 0.6 seconds when voting starts.
        /// </summary>
        private static Vector3 VoteCameraPos = new Vector3(0, 1.54f, 3.38f);
        private static Vector3 VoteCameraRotation = new Vector3(8, 180, 0);

        /// <summary>
        /// Walk speed in world units per second. Every path duration is length divided by this, so
        /// a 4-unit path takes 4 seconds.
        /// </summary>
        private static float Speed = 1;

        /// <summary>
        /// Local camera pose tweened to over 0.6 seconds when the results begin.
        /// </summary>
        private static Vector3 ResultCameraPos = new Vector3(0, 1.71f, 4.1f);
        private static Vector3 ResultCameraRotate = new Vector3(5.36f, 180, 0);

        /// <summary>
        /// Supplies every animation clip this scene plays.
        /// </summary>
        [Inject]
        public GameContestData ContestData { get; set; }

        [Inject]
        public TShowSendScoreSignal mTShowSendScoreSignal { get; set; }

        [Inject]
        public GoldMoveFinishSignal mGoldMoveFinishSignal { get; set; }

        [Inject]
        public PartyVoteAddSignal m_VoteAddSingal { get; set; }

        [Inject]
        public TShowCameraEffectSignal mCameraEffectSignal { get; set; }

        /// <summary>
        /// After the base loading finishes, only the event chooser is shown. The runway does not
        /// start until it raises ChooseEventEnd.
        /// </summary>
        protected override void OnLoadingFinished()
        {
            base.OnLoadingFinished();
            m_ChooseEventControl.gameObject.SetActive(true);
            m_ChooseEventControl.ShowChooseEvent();
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Each subscription added here is removed in RemoveListeners with the same handler, so the
        /// two lists must stay paired.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            // A static event holds a reference to this instance until the handler is removed,
            // which is why RemoveListeners unsubscribes it.
            GameContestChooseEventControl.ChooseEventEnd += OnChooseEventEnd;
            mTShowSendScoreSignal.AddListener(OnDanceButtonClick);
            mGoldMoveFinishSignal.AddListener(OnMoveFinish);
            m_VoteAddSingal.AddListener(OnFansAdd);
            popupClosedSignal.AddListener(OnPopupClosed);
            mCameraEffectSignal.AddListener(PlayShootEffct);
        }

        protected override void RemoveListeners()
        {
            // Listeners are removed before the base call, the reverse of the order used in
            // AddListeners.
            GameContestChooseEventControl.ChooseEventEnd -= OnChooseEventEnd;
            mTShowSendScoreSignal.RemoveListener(OnDanceButtonClick);
            mGoldMoveFinishSignal.RemoveListener(OnMoveFinish);
            m_VoteAddSingal.RemoveListener(OnFansAdd);
            popupClosedSignal.RemoveListener(OnPopupClosed);
            mCameraEffectSignal.RemoveListener(PlayShootEffct);
            base.RemoveListeners();
        }
        /// <summary>
        /// Camera-shot handler. The effect object is activated before Play so the particle system
        /// can actually run, and the scene-wide effect plays alongside it.
        /// </summary>
        void PlayShootEffct()
        {
            m_PhotoEffect.gameObject.SetActive(true);
            m_PhotoEffect.Play();
            m_PhotoSceneEffect.Play();
        }
        /// <summary>
        /// Positive scores add gold. A score of exactly zero triggers a stumble only while InWalk
        /// is set; negative scores, and zero outside a walk, do nothing.
        /// </summary>
        void OnGlodAdd(int score)
        {
            if (score > 0)
            {
                GlodControl.AddGlod(score);
            }
            else
            {
                if (score == 0 && InWalk)
                {
                    // The handle is kept so a new stumble, and EnterScene when a pose starts, can
                    // stop one that is still running.
                    if (m_PlayFallCoroutine != null)
                    {
                        StopCoroutine(m_PlayFallCoroutine);
                    }
                    m_PlayFallCoroutine = StartCoroutine(PlayFallAni());
                }
            }
        }
        /// <summary>
        /// Runs when a gold or fan fly animation finishes. The fans flag sends the score to
        /// OnFansAdd; otherwise it goes to OnGlodAdd, and positive amounts are also logged.
        /// </summary>
        void OnMoveFinish(int score, bool fans)
        {
            if (fans)
            {
                OnFansAdd(score);
            }
            else
            {
                OnGlodAdd(score);
                if (score > 0)
                {
                    // The event records the scene name with "_ContestResult" appended and the gold
                    // balance as read from CharacterProfileData at that moment.
                    Dictionary<string, object> paramkv_coinsear = new Dictionary<string, object>();
                    paramkv_coinsear.Add("Scene", CCFlurry.GetFlurrySceneName(GlobalData.CurSceneID) + "_ContestResult");
                    paramkv_coinsear.Add("Coins_Balance", CCFlurry.GetCoinsBallance(CharacterProfileData.Instance.GoldNum));
                    CCFlurry.LogEvent("Coins_Earned", paramkv_coinsear);
                }
            }
        }
        /// <summary>
        /// The heart button plays the fashion particles and adds fans. Every other button type adds
        /// gold, and positive amounts are logged under the "_ContestMiniGame" suffix, so the two
        /// coin events differ only by that suffix.
        /// </summary>
        void OnDanceButtonClick(DanceButtonType buttonType, int score)
        {
            if (buttonType == DanceButtonType.DanceButton_Heart)
            {
                m_ParticleScene_Fashion.Play();
                OnFansAdd(score);
            }
            else
            {
                OnGlodAdd(score);
                if (score > 0)
                {
                    Dictionary<string, object> paramkv_coinsear = new Dictionary<string, object>();
                    paramkv_coinsear.Add("Scene", CCFlurry.GetFlurrySceneName(GlobalData.CurSceneID) + "_ContestMiniGame");
                    paramkv_coinsear.Add("Coins_Balance", CCFlurry.GetCoinsBallance(CharacterProfileData.Instance.GoldNum));
                    CCFlurry.LogEvent("Coins_Earned", paramkv_coinsear);
                }
            }
        }
        /// <summary>
        /// Picks one model at random to play Fall01 while the rest play Fall02, then returns all of
        /// them to the walk clip. For example, with three models and index 1, model 1 plays Fall01
        /// and models 0 and 2 play Fall02.
        /// </summary>
        IEnumerator PlayFallAni()
        {
            int index = UnityEngine.Random.Range(0, m_Roles.Length);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                if (i == index)
                    m_Roles[i].Animation.Play(ContestData.CA_Contest_Fall01);
                else
                    m_Roles[i].Animation.Play(ContestData.CA_Contest_Fall02);
            }
            // Only model 0's Fall01 clip length sets the wait before everyone resumes walking.
            yield return new WaitForSeconds(m_Roles[0].Animation.GetAnimatinClipLength(ContestData.CA_Contest_Fall01));
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Walk);
            }
        }
        /// <summary>
        /// Only positive counts reach FansControl; zero and negative values are dropped.
        /// </summary>
        void OnFansAdd(int fans)
        {
            if (fans > 0)
            {
                FansControl.AddFans(fans);
            }
        }
        /// <summary>
        /// Before the base cleanup, the camera rig is detached from any model, every role is moved
        /// back to the Default layer, and the entry and RV scene records in GlobalData are cleared.
        /// </summary>
        public override void Clear()
        {
            // The rig may still be parented to m_Roles[1] here, and unparenting keeps it out of
            // that model's hierarchy.
            if (m_MainCameraParent != null)
            {
                m_MainCameraParent.parent = null;
            }
            for (int i = 0; i < Roles.Length; i++)
            {
                // SetSelfAndChildLayer is applied to each role root so its children are reset too.
                Roles[i].transform.SetSelfAndChildLayer(LayerMask.NameToLayer("Default"));
            }
            GlobalData.CleanEnterScene();
            GlobalData.CleanRVScene();
            base.Clear();
        }
        [Inject]
        public GameRecordStateModel RecordStateModel { get; set; }

        /// <summary>
        /// Runs when the event is chosen. It swaps the stage, clears the temporary unlock of every
        /// event item, records the time for time-locked events, and then starts the runway.
        /// </summary>
        void OnChooseEventEnd()
        {
            // Removing the old children first keeps a second choice from stacking two stages under
            // the parent.
            m_SceneTranParent.RemoveAllChildren();
            GameObject tSceneObj = TallenorLoad.Instantiate(gameGlobalData.SelectCurScenePath, m_SceneTranParent, TallenorLoad.TransStayOption.Non);
            // The scale is forced to one after the stage is placed under the parent.
            tSceneObj.transform.localScale = Vector3.one;
            for (int i = 0; i < gameGlobalData.EventItemList.Count; i++)
            {
                RecordStateModel.RemoveTempUnlocked(gameGlobalData.EventItemList[i].m_EventName);
            }
            // Only events of status TimeLock record the time; other statuses skip this.
            if (gameGlobalData.SelectCurEventStatusType == EventStatusType.TimeLock)
            {
                gameGlobalData.RecordTime();
            }
            InitEnterScene();
        }
        /// <summary>
        /// Builds lookup tables used later: m_CharacterAnimator by initCharacter, and
        /// m_PosAnimationDatas by EnterScene.
        /// </summary>
        protected override void initScene()
        {
            base.initScene();
            m_CharacterAnimator = new string[] { "contest_player01_animator", "contest_player02_animator", "contest_player03_animator" };
            m_PosAnimationDatas = new List<CCAnimationData[]>();
            // Each pose set lists its clips in slot order (player 1, 2, 3), matching m_Roles
            // indices.
            CCAnimationData[] tAnimationData1 = new CCAnimationData[] { ContestData.CA_Contest_Player01_Pos01, ContestData.CA_Contest_Player02_Pos01, ContestData.CA_Contest_Player03_Pos01 };
            m_PosAnimationDatas.Add(tAnimationData1);
            CCAnimationData[] tAnimationData2 = new CCAnimationData[] { ContestData.CA_Contest_Player01_Pos02, ContestData.CA_Contest_Player02_Pos02, ContestData.CA_Contest_Player03_Pos02 };
            m_PosAnimationDatas.Add(tAnimationData2);
            m_NoteMiniGameControl = gameObject.GetComponentInChildren<GameNoteMiniGameControl>();
        }

        /// <summary>
        /// Creates one A and one B rival per runway model, all from the Tallenor config, hidden
        /// until voting. Animator controllers are assigned by index, so m_Roles must have no more
        /// than three entries.
        /// </summary>
        protected override void initCharacter()
        {
            // m_Roles is read right after the base call, so the base call must stay first.
            base.initCharacter();
            m_CharacterA = new TallenorRoleEntity[m_Roles.Length];
            m_CharacterB = new TallenorRoleEntity[m_Roles.Length];
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Both rivals come from the same role config and differ only by the tags "a" and
                // "b".
                m_CharacterA[i] = roleControl.CreateTempRole(gameGlobalData.GetRoleConfigID(GameRoleID.Tallenor), "a", null, false);
                m_CharacterB[i] = roleControl.CreateTempRole(gameGlobalData.GetRoleConfigID(GameRoleID.Tallenor), "b", null, false);
                m_CharacterA[i].transform.localPosition = CharacterAStartPos;
                m_CharacterB[i].transform.localPosition = CharacterBStartPos;

                m_CharacterA[i].Animation.SetAnimatorController(m_CharacterAnimator[i]);
                m_CharacterB[i].Animation.SetAnimatorController(m_CharacterAnimator[i]);

                // The rivals stay hidden until InitVote shows them.
                m_CharacterA[i].gameObject.SetActive(false);
                m_CharacterB[i].gameObject.SetActive(false);

                // The model is switched on around SetAnimatorController and off again afterwards.
                // It stays hidden until InitEnterScene shows it.
                m_Roles[i].gameObject.SetActive(true);
                m_Roles[i].Animation.SetAnimatorController(m_CharacterAnimator[i]);
                m_Roles[i].gameObject.SetActive(false);

                // SetCrossEnable(true) is applied to the model and both of its rivals alike.
                m_Roles[i].Animation.SetCrossEnable(true);
                m_CharacterA[i].Animation.SetCrossEnable(true);
                m_CharacterB[i].Animation.SetCrossEnable(true);
            }
        }

        protected override void cleanCharacter()
        {
            // Every coroutine on this component is stopped first, so no running stage can touch a
            // rival after it is destroyed.
            StopAllCoroutines();
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Tweens are cancelled before Destroy so none keeps driving a destroyed object.
                // Rival slots are nulled after destruction.
                LeanTween.cancel(m_Roles[i].gameObject);

                LeanTween.cancel(m_CharacterA[i].gameObject);
                GameObject.Destroy(m_CharacterA[i].gameObject);
                m_CharacterA[i] = null;

                LeanTween.cancel(m_CharacterB[i].gameObject);
                GameObject.Destroy(m_CharacterB[i].gameObject);
                m_CharacterB[i] = null;
            }
            base.cleanCharacter();
        }

        private void InitEnterScene()
        {
            // Order matters: the walk markers must be copied before the models are placed at
            // m_CharacterInitPos.
            m_LightControl.PlayAnimation();
            InitWalkPos();
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].gameObject.SetActive(true);
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Standby);
                // These are marker world positions assigned as local positions. They land on the
                // markers only while the models' parent sits at the origin, unrotated and
                // unscaled.
                m_Roles[i].transform.localPosition = m_CharacterInitPos[i];
            }

            StartCoroutine(EnterScene());
        }
        private void InitWalkPos()
        {
            // Marker positions are copied once per call, so moving a marker later has no effect
            // until this runs again.
            m_CharacterInitPos = new Vector3[] { CharacterPlay01InitTrans.position, CharacterPlay02InitTrans.position, CharacterPlay03InitTrans.position };

            // Three fixed blocks fill slots 0 to 2, matching PlayerCount. A fourth model would
            // have no path.
            m_CharacterWalkPos = new Vector3[PlayerCount][];
            m_CharacterWalkPos[0] = new Vector3[CharacterPlay01WalkTrans.Length];
            for (int i = 0; i < CharacterPlay01WalkTrans.Length; i++)
            { m_CharacterWalkPos[0][i] = CharacterPlay01WalkTrans[i].position; }

            m_CharacterWalkPos[1] = new Vector3[CharacterPlay02WalkTrans.Length];
            for (int i = 0; i < CharacterPlay02WalkTrans.Length; i++)
            { m_CharacterWalkPos[1][i] = CharacterPlay02WalkTrans[i].position; }

            m_CharacterWalkPos[2] = new Vector3[CharacterPlay03WalkTrans.Length];
            for (int i = 0; i < CharacterPlay03WalkTrans.Length; i++)
            { m_CharacterWalkPos[2][i] = CharacterPlay03WalkTrans[i].position; }
        }
        [Inject]
        public GameRecordStateModel recordStateModel { get; set; }
        IEnumerator EnterScene()
        {
            // The whole intro camera move finishes before anything else happens.
            yield return StartCoroutine(m_EnterCamera.Play(string.Empty));
            HowToPlayShowing = false;
            // The how-to-play popup is shown at most once through this path, because the record
            // flag is cleared as soon as the popup opens.
            if (recordStateModel.ShowHowToPlay)
            {
                HowToPlayShowing = true;
                recordStateModel.ShowHowToPlay = false;
                ZenmeNia.TallenorMainController.ShowPopup("Panel_HowToPlay", TabTale.IModalMaskType.NonMasked);
                if (!GlobalRecordModel.FirstTimeFlowOver)
                {
                    CCFlurry.LogEvent("FirstTimeFlow_9_Tutorial_PopUp");
                }
            }
            // Polls once per frame end until OnPopupClosed receives "HowToPlay". If that key never
            // arrives, the runway does not continue.
            while (HowToPlayShowing)
            {
                yield return new WaitForEndOfFrame();
            }
            if (!GlobalRecordModel.FirstTimeFlowOver)
            {
                CCFlurry.LogEvent("FirstTimeFlow_10_Start_Minigame");
            }
            // The camera rig follows the middle model, m_Roles[1], during the walk.
            m_MainCameraParent.parent = m_Roles[1].transform;
            m_PhotoEffect.gameObject.SetActive(true);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Walk);
                // Each model tweens its local z to 6 over 8 seconds. The waits below add up to 1 +
                // 2 + 2 + 2 = 7 seconds, then InWalk ends and 1 more second passes, so the tween
                // finishes just as the pose starts.
                LeanTween.moveLocalZ(m_Roles[i].gameObject, 6, 8);
            }
            InWalk = true;
            // The walk-button coroutine handle is kept so the button can be stopped at the
            // 7-second mark.
            m_WalkButtonCoroutine = StartCoroutine(m_NoteMiniGameControl.ShowWalkButton());
            yield return new WaitForSeconds(1);
            StartCoroutine(m_Walk01Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StartCoroutine(m_Walk02Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StartCoroutine(m_Walk03Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StopCoroutine(m_WalkButtonCoroutine);
            InWalk = false;
            yield return new WaitForSeconds(1);

            // A stumble still running is stopped, so its final Walk call cannot override the pose
            // about to start.
            if (m_PlayFallCoroutine != null)
            {
                StopCoroutine(m_PlayFallCoroutine);
            }

            // Random.Range with int bounds excludes the upper bound, so with two pose sets the
            // index is 0 or 1.
            int index = UnityEngine.Random.Range(0, m_PosAnimationDatas.Count);
            CCAnimationData[] tPoseAnimationData = m_PosAnimationDatas[index];
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(tPoseAnimationData[i]);
            }
            StartCoroutine(m_PoseCamera.Play(string.Empty));
            m_WalkButtonCoroutine = StartCoroutine(m_NoteMiniGameControl.ShowCameraButton());
            // Waits for the length of the last slot's pose clip, read from model 0's animation
            // component.
            yield return new WaitForSeconds(m_Roles[0].Animation.GetAnimatinClipLength(tPoseAnimationData[tPoseAnimationData.Length - 1]));
            StopCoroutine(m_WalkButtonCoroutine);
            // The rig is unparented before the turn so the camera does not swing with the model.
            m_MainCameraParent.parent = null;
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Walk);

                // The look target is the model's own position with z set to 0, so each model turns
                // toward z = 0, back along its runway. A model at z = 6 looks along (0, 0, -6).
                // Turns are staggered by 0.2 seconds per model.
                Quaternion _Quaternion = Quaternion.LookRotation(new Vector3(m_Roles[i].transform.position.x, m_Roles[i].transform.position.y, 0) - m_Roles[i].transform.position);
                CCAction.RotateTo(m_Roles[i].gameObject, _Quaternion.eulerAngles, 1, LeanTweenType.linear);

                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(1);
            m_MainCameraParent.parent = m_Roles[1].transform;
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Return walk to local z 0 over 8 seconds, timed by the same 7 + 1 seconds of
                // waits as the way out.
                LeanTween.moveLocalZ(m_Roles[i].gameObject, 0, 8);
            }
            InWalk = true;
            m_WalkButtonCoroutine = StartCoroutine(m_NoteMiniGameControl.ShowWalkButton());
            yield return new WaitForSeconds(1);
            StartCoroutine(m_Walk04Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StartCoroutine(m_Walk05Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StartCoroutine(m_Walk01Camera.Play(string.Empty));
            yield return new WaitForSeconds(2);
            StopCoroutine(m_WalkButtonCoroutine);
            InWalk = false;
            yield return new WaitForSeconds(1);
            m_MainCameraParent.parent = null;
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Each model turns back to zero rotation, again staggered by 0.2 seconds.
                CCAction.RotateTo(m_Roles[i].gameObject, Vector3.zero, 1, LeanTweenType.linear);
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(1);
            m_MainCameraParent.parent = m_Roles[1].transform;
            // Stops any stumble left over from the return walk before the second pose.
            if (m_PlayFallCoroutine != null)
            {
                StopCoroutine(m_PlayFallCoroutine);
            }
            m_WalkButtonCoroutine = StartCoroutine(m_NoteMiniGameControl.ShowCameraButton());

            // The second pose set is drawn independently of the first, so it can repeat it.
            index = UnityEngine.Random.Range(0, m_PosAnimationDatas.Count);
            CCAnimationData[] tPose01AnimationData = m_PosAnimationDatas[index];
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(tPose01AnimationData[i]);
            }
            StartCoroutine(m_EndCamera.Play(string.Empty));
            yield return new WaitForSeconds(m_Roles[0].Animation.GetAnimatinClipLength(tPose01AnimationData[tPose01AnimationData.Length - 1]));
            StopCoroutine(m_WalkButtonCoroutine);

            m_MainCameraParent.parent = null;

            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Walk);
                // Each model turns over 1 second toward entry 2 of its exit path, starts walking
                // after 1.1 seconds, and the next model begins 0.5 seconds later.
                Quaternion _Quaternion = Quaternion.LookRotation(m_CharacterWalkPos[i][2] - m_Roles[i].transform.position);
                CCAction.RotateTo(m_Roles[i].gameObject, _Quaternion.eulerAngles, 1, LeanTweenType.linear);
                yield return new WaitForSeconds(1.1f);
                RoleWalk(m_Roles[i], m_CharacterWalkPos[i]);
                yield return new WaitForSeconds(0.5f);
            }
            m_PhotoEffect.gameObject.SetActive(false);
            // The wait is based only on the last model's path, since it starts last. For example,
            // waypoints 3 and 4 units apart at Speed 1 give 7 seconds.
            float time = getPathLength(m_CharacterWalkPos[m_CharacterWalkPos.Length - 1]) / Speed;
            yield return new WaitForSeconds(time);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].gameObject.SetActive(false);
            }

            // Voting starts only after every runway model has been hidden.
            InitVote();
        }
        /// <summary>
        /// Walks a role in a straight line to pos. It makes sure the walk clip is playing, turns to
        /// face pos, moves for distance divided by speed, turns back to zero rotation, then calls
        /// SwitchAnimation. For example, 3 units at speed 1.5 takes 2 seconds.
        /// </summary>
        IEnumerator Move(TallenorRoleEntity Character, Vector3 pos, float speed, bool InRotate = true, bool outRotate = true, float rotateTime = 0.3f)
        {
            if (Character.Animation.CurrAnimData != ContestData.CA_Contest_Walk)
            {
                Character.Animation.Play(ContestData.CA_Contest_Walk);
            }
            Quaternion _Quaternion = Quaternion.LookRotation(pos - Character.transform.position);
            if (InRotate)
            {
                // When turning is animated, the camera rig is detached for the turn and then
                // reattached to m_Roles[1]. When it is not, the facing is set instantly and the
                // rig is left alone.
                m_MainCameraParent.parent = null;
                CCAction.RotateTo(Character.gameObject, _Quaternion.eulerAngles, rotateTime, LeanTweenType.linear);
                yield return new WaitForSeconds(rotateTime);
                m_MainCameraParent.parent = m_Roles[1].transform;
            }
            else
            { Character.transform.localEulerAngles = _Quaternion.eulerAngles; }

            // Distance is measured after the turn, from the role's position at that moment.
            float length = Vector3.Distance(pos, Character.transform.position);
            float time = length / speed;
            CCAction.Move(Character.gameObject, pos, time, LeanTweenType.linear);
            yield return new WaitForSeconds(time);

            if (outRotate)
            {
                m_MainCameraParent.parent = null;
                CCAction.RotateTo(Character.gameObject, Vector3.zero, rotateTime, LeanTweenType.linear);
                yield return new WaitForSeconds(rotateTime);
                m_MainCameraParent.parent = m_Roles[1].transform;
            }
            else
            { Character.transform.localEulerAngles = Vector3.zero; }

            Character.Animation.SwitchAnimation();
        }
        private void InitVote()
        {
            // Swaps the runway models for the rival pairs and sets up the vote control. The first
            // round starts at once, and its handle is stored for OnVoteNextBtn.
            m_LightControl.StopAnimation();
            InitVotePath();
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].gameObject.SetActive(false);

                m_CharacterA[i].gameObject.SetActive(true);
                m_CharacterB[i].gameObject.SetActive(true);
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Walk);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Walk);
            }
            m_VoteControl.gameObject.SetActive(true);
            // The callback is assigned before Init, so it is already in place when the control is
            // initialised.
            m_VoteControl.OnVote = OnVote;
            m_VoteControl.Init(m_CharacterA, m_CharacterB);
            LeanTween.moveLocal(Camera.main.gameObject, VoteCameraPos, 0.6f);
            LeanTween.rotateLocal(Camera.main.gameObject, VoteCameraRotation, 0.6f);
            m_ShowVoteCoroutine = StartCoroutine(ShowVote());
        }
        /// <summary>
        /// The "VoteNextBtn" key goes through OnVoteNextBtn, which avoids overlapping exits. Any
        /// other key starts HideVote directly with no such check.
        /// </summary>
        void OnVote(string buttonKey, int index)
        {
            m_CurIndex = index;
            if (buttonKey == "VoteNextBtn")
            { StartCoroutine(OnVoteNextBtn()); }
            else
            { StartCoroutine(HideVote()); }
        }

        /// <summary>
        /// If the pair is still walking in (m_ShowVote), wait for that entry coroutine, then send
        /// them off. Otherwise send them off only when no exit is already running, so repeated taps
        /// do not start overlapping exits.
        /// </summary>
        IEnumerator OnVoteNextBtn()
        {
            // Yielding a Coroutine handle waits until that coroutine has finished.
            if (m_ShowVote && m_ShowVoteCoroutine != null)
            {
                yield return m_ShowVoteCoroutine;
                StartCoroutine(HideVote());
            }
            else
            {
                if (!m_HideVote)
                {
                    StartCoroutine(HideVote());
                }
            }
        }

        IEnumerator HideVote()
        {
            // Marks an exit in progress so OnVoteNextBtn ignores further taps until the next stage
            // is launched.
            m_HideVote = true;
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Walk);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Walk);
                // Pairs leave along their exit paths one second apart, slot by slot.
                RoleWalk(m_CharacterA[i], m_CharacterAVoteEndPathPos[i]);
                RoleWalk(m_CharacterB[i], m_CharacterBVoteEndPathPos[i]);
                yield return new WaitForSeconds(1);
            }
            // The time comes from side B's last exit path. A paths in the same slot are assumed to
            // take no longer.
            float time = getPathLength(m_CharacterBVoteEndPathPos[m_CharacterBVoteEndPathPos.Length - 1]) / Speed;
            // The last pair started one second before the loop ended, so waiting time - 1 more
            // seconds ends as its path does. For example, a 5-unit path waits 4 seconds here.
            yield return new WaitForSeconds(time - 1);
            // With VoteCount 5, indices 0 to 4 start another round. An index of 5 or more hides
            // the vote control and moves on to the results.
            if (m_CurIndex < VoteCount)
            {
                m_ShowVoteCoroutine = StartCoroutine(ShowVote());
            }
            else
            {
                m_VoteControl.gameObject.SetActive(false);
                InitShowScore();
            }
            // Cleared only after the next stage has been started.
            m_HideVote = false;
        }

        private void InitVotePath()
        {
            // Marker world positions are copied here, at the start of voting, and reused for every
            // round.
            m_CharacterAStartPos = m_CharacterAStartTrans.position;
            m_CharacterBStartPos = m_CharacterBStartTrans.position;

            #region starPath
            // Entry paths: three per side, one per slot, filled block by block.
            m_CharacterAVoteStartPathPos = new Vector3[PlayerCount][];
            m_CharacterAVoteStartPathPos[0] = new Vector3[m_CharacterAPlay01VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay01VoteStartPathTrans.Length; index++)
            { m_CharacterAVoteStartPathPos[0][index] = m_CharacterAPlay01VoteStartPathTrans[index].position; }

            m_CharacterAVoteStartPathPos[1] = new Vector3[m_CharacterAPlay02VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay02VoteStartPathTrans.Length; index++)
            { m_CharacterAVoteStartPathPos[1][index] = m_CharacterAPlay02VoteStartPathTrans[index].position; }

            m_CharacterAVoteStartPathPos[2] = new Vector3[m_CharacterAPlay03VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay03VoteStartPathTrans.Length; index++)
            { m_CharacterAVoteStartPathPos[2][index] = m_CharacterAPlay03VoteStartPathTrans[index].position; }

            m_CharacterBVoteStartPathPos = new Vector3[PlayerCount][];
            m_CharacterBVoteStartPathPos[0] = new Vector3[m_CharacterBPlay01VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay01VoteStartPathTrans.Length; index++)
            { m_CharacterBVoteStartPathPos[0][index] = m_CharacterBPlay01VoteStartPathTrans[index].position; }

            m_CharacterBVoteStartPathPos[1] = new Vector3[m_CharacterBPlay02VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay02VoteStartPathTrans.Length; index++)
            { m_CharacterBVoteStartPathPos[1][index] = m_CharacterBPlay02VoteStartPathTrans[index].position; }

            m_CharacterBVoteStartPathPos[2] = new Vector3[m_CharacterBPlay03VoteStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay03VoteStartPathTrans.Length; index++)
            { m_CharacterBVoteStartPathPos[2][index] = m_CharacterBPlay03VoteStartPathTrans[index].position; }
            #endregion

            #region endPath
            // Exit paths, built the same way as the entry paths.
            m_CharacterAVoteEndPathPos = new Vector3[PlayerCount][];
            m_CharacterAVoteEndPathPos[0] = new Vector3[m_CharacterAPlay01VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay01VoteEndPathTrans.Length; index++)
            { m_CharacterAVoteEndPathPos[0][index] = m_CharacterAPlay01VoteEndPathTrans[index].position; }

            m_CharacterAVoteEndPathPos[1] = new Vector3[m_CharacterAPlay02VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay02VoteEndPathTrans.Length; index++)
            { m_CharacterAVoteEndPathPos[1][index] = m_CharacterAPlay02VoteEndPathTrans[index].position; }

            m_CharacterAVoteEndPathPos[2] = new Vector3[m_CharacterAPlay03VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay03VoteEndPathTrans.Length; index++)
            { m_CharacterAVoteEndPathPos[2][index] = m_CharacterAPlay03VoteEndPathTrans[index].position; }

            m_CharacterBVoteEndPathPos = new Vector3[PlayerCount][];
            m_CharacterBVoteEndPathPos[0] = new Vector3[m_CharacterBPlay01VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay01VoteEndPathTrans.Length; index++)
            { m_CharacterBVoteEndPathPos[0][index] = m_CharacterBPlay01VoteEndPathTrans[index].position; }

            m_CharacterBVoteEndPathPos[1] = new Vector3[m_CharacterBPlay02VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay02VoteEndPathTrans.Length; index++)
            { m_CharacterBVoteEndPathPos[1][index] = m_CharacterBPlay02VoteEndPathTrans[index].position; }

            m_CharacterBVoteEndPathPos[2] = new Vector3[m_CharacterBPlay03VoteEndPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay03VoteEndPathTrans.Length; index++)
            { m_CharacterBVoteEndPathPos[2][index] = m_CharacterBPlay03VoteEndPathTrans[index].position; }
            #endregion
        }

        /// <summary>
        /// Puts both outfit sets back at their start marks, applies the next dresses, and walks
        /// them in one model per second. m_ShowVote is true until they arrive, and OnVoteNextBtn
        /// relies on that.
        /// </summary>
        IEnumerator ShowVote()
        {
            m_ShowVote = true;
            // Dresses are reset before the pairs are moved back, so each round walks in with its
            // new outfits.
            m_VoteControl.ResetDress(m_CharacterA, m_CharacterB);

            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Every rival jumps back to its side's start spot, a marker world position
                // assigned as a local position.
                m_CharacterA[i].transform.localPosition = m_CharacterAStartPos;
                m_CharacterB[i].transform.localPosition = m_CharacterBStartPos;
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Walk);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Walk);
            }
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Pairs enter one second apart, slot by slot.
                RoleWalk(m_CharacterA[i], m_CharacterAVoteStartPathPos[i]);
                RoleWalk(m_CharacterB[i], m_CharacterBVoteStartPathPos[i]);
                yield return new WaitForSeconds(1);
            }
            // Unlike HideVote, the full path time is waited after the loop. With three pairs the
            // last one arrives after 2 + time seconds, and the button appears one second later.
            float time = getPathLength(m_CharacterBVoteStartPathPos[m_CharacterBVoteStartPathPos.Length - 1]) / Speed;
            yield return new WaitForSeconds(time);
            // The vote button is skipped once m_CurIndex has reached VoteCount.
            if (m_CurIndex < VoteCount)
            {
                m_VoteControl.ShowVoteButton();
            }
            m_ShowVote = false;
        }
        private void RoleWalk(TallenorRoleEntity role, Vector3[] path)
        {
            // Duration is the straight-line length through the path points divided by Speed.
            float time = getPathLength(path) / Speed;
            // setOrientToPath turns the role along the path. When the tween completes, the role
            // switches to Standby by itself.
            LeanTween.move(role.gameObject, path, time).setOrientToPath(true).setOnComplete(
                () =>
                {
                    role.Animation.Play(ContestData.CA_Contest_Standby);
                }
                );
        }

        /// <summary>
        /// Sums the straight distances between consecutive points. Empty and single-point arrays
        /// return 0, because the loop never runs. Points (0,0,0), (3,0,0), (3,4,0) give 3 + 4 = 7.
        /// </summary>
        float getPathLength(Vector3[] pPath)
        {
            float dist = 0;
            for (int i = 0; i < pPath.Length - 1; i++)
            {
                dist += Vector3.Distance(pPath[i], pPath[i + 1]);
            }
            return dist;
        }
        [Inject]
        public ZenmeNia.TallenorPopupClosedSignal popupClosedSignal { get; set; }


        private void InitShowScore()
        {
            // Swaps the rivals back out for the runway models before the result paths are built
            // and the result camera pose is tweened.
            m_LightControl.StopAnimation();
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_Roles[i].gameObject.SetActive(true);
                m_CharacterA[i].gameObject.SetActive(false);
                m_CharacterB[i].gameObject.SetActive(false);
            }
            InitResultPath();
            LeanTween.moveLocal(Camera.main.gameObject, ResultCameraPos, 0.6f);
            LeanTween.rotateLocal(Camera.main.gameObject, ResultCameraRotate, 0.6f);
            StartCoroutine(ShowCharcterScore());
        }

        private void InitResultPath()
        {
            // Three tables of three slots each: rival A, rival B and the runway models.
            m_CharacterAResultStartPathPos = new Vector3[PlayerCount][];
            m_CharacterAResultStartPathPos[0] = new Vector3[m_CharacterAPlay01ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay01ResultStartPathTrans.Length; index++)
            { m_CharacterAResultStartPathPos[0][index] = m_CharacterAPlay01ResultStartPathTrans[index].position; }

            m_CharacterAResultStartPathPos[1] = new Vector3[m_CharacterAPlay02ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay02ResultStartPathTrans.Length; index++)
            { m_CharacterAResultStartPathPos[1][index] = m_CharacterAPlay02ResultStartPathTrans[index].position; }

            m_CharacterAResultStartPathPos[2] = new Vector3[m_CharacterAPlay03ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterAPlay03ResultStartPathTrans.Length; index++)
            { m_CharacterAResultStartPathPos[2][index] = m_CharacterAPlay03ResultStartPathTrans[index].position; }

            m_CharacterBResultStartPathPos = new Vector3[PlayerCount][];
            m_CharacterBResultStartPathPos[0] = new Vector3[m_CharacterBPlay01ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay01ResultStartPathTrans.Length; index++)
            { m_CharacterBResultStartPathPos[0][index] = m_CharacterBPlay01ResultStartPathTrans[index].position; }

            m_CharacterBResultStartPathPos[1] = new Vector3[m_CharacterBPlay02ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay02ResultStartPathTrans.Length; index++)
            { m_CharacterBResultStartPathPos[1][index] = m_CharacterBPlay02ResultStartPathTrans[index].position; }

            m_CharacterBResultStartPathPos[2] = new Vector3[m_CharacterBPlay03ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterBPlay03ResultStartPathTrans.Length; index++)
            { m_CharacterBResultStartPathPos[2][index] = m_CharacterBPlay03ResultStartPathTrans[index].position; }

            m_CharacterResultStartPathPos = new Vector3[PlayerCount][];
            m_CharacterResultStartPathPos[0] = new Vector3[m_CharacterPlay01ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterPlay01ResultStartPathTrans.Length; index++)
            { m_CharacterResultStartPathPos[0][index] = m_CharacterPlay01ResultStartPathTrans[index].position; }

            m_CharacterResultStartPathPos[1] = new Vector3[m_CharacterPlay02ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterPlay02ResultStartPathTrans.Length; index++)
            { m_CharacterResultStartPathPos[1][index] = m_CharacterPlay02ResultStartPathTrans[index].position; }

            m_CharacterResultStartPathPos[2] = new Vector3[m_CharacterPlay03ResultStartPathTrans.Length];
            for (int index = 0; index < m_CharacterPlay03ResultStartPathTrans.Length; index++)
            { m_CharacterResultStartPathPos[2][index] = m_CharacterPlay03ResultStartPathTrans[index].position; }

        }

        /// <summary>
        /// 游戏中打分后展示打分的流程
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowCharcterScore()
        {
            // The camera moves and turns over 0.6 seconds, and the sequence waits that long before
            // the result camera animation starts.
            CCAction.Move(Camera.main.gameObject, new Vector3(0.026f, 1.53f, 3.78f), 0.6f, LeanTweenType.linear);
            CCAction.RotateTo(Camera.main.gameObject, new Vector3(4.22f, -180, 0), 0.6f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.6f);
            m_Result01Camera.PlayAnimation();
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Applause, false);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // Every model starts at rival A's start spot and walks its own result path, one
                // second after the previous model.
                m_Roles[i].transform.localPosition = m_CharacterAStartPos;
                m_Roles[i].Animation.Play(ContestData.CA_Contest_Walk);
                RoleWalk(m_Roles[i], m_CharacterResultStartPathPos[i]);
                yield return new WaitForSeconds(1);
            }
            // Waits for the last model's full path time after the loop, so it has arrived before
            // the rivals appear.
            float time = getPathLength(m_CharacterResultStartPathPos[m_CharacterResultStartPathPos.Length - 1]) / Speed;
            yield return new WaitForSeconds(time);
            TallenorAudio.PlaySound(TallenorAudioID.Contest_Applause, false);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                // The rivals reappear at their start spots and walk their result paths one slot
                // per second.
                m_CharacterA[i].gameObject.SetActive(true);
                m_CharacterB[i].gameObject.SetActive(true);
                m_CharacterA[i].transform.localPosition = m_CharacterAStartPos;
                m_CharacterB[i].transform.localPosition = m_CharacterBStartPos;
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Walk);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Walk);
                RoleWalk(m_CharacterA[i], m_CharacterAResultStartPathPos[i]);
                RoleWalk(m_CharacterB[i], m_CharacterBResultStartPathPos[i]);
                yield return new WaitForSeconds(1);
            }

            // The wait is based on side B's last path. Afterwards all rivals are set to Standby,
            // including any whose tween has not finished.
            time = getPathLength(m_CharacterBResultStartPathPos[m_CharacterBResultStartPathPos.Length - 1]) / Speed;
            yield return new WaitForSeconds(time);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Standby);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Standby);
            }
            m_Result01Camera.Stop();
            // The same camera pose is applied again before the result panel appears.
            CCAction.Move(Camera.main.gameObject, new Vector3(0.026f, 1.53f, 3.78f), 0.6f, LeanTweenType.linear);
            CCAction.RotateTo(Camera.main.gameObject, new Vector3(4.22f, -180, 0), 0.6f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.6f);
            m_ContestResultControl.gameObject.SetActive(true);
            // The sequence ends only when the result control's Show coroutine finishes with all
            // three role arrays.
            yield return StartCoroutine(m_ContestResultControl.Show(m_Roles, m_CharacterA, m_CharacterB));
        }
        /// <summary>
        /// Staged score display. The rivals reset to the static start spots, turn for 0.6 seconds
        /// toward the static vote spots, move there in 3 seconds, stand for 5 seconds, and then the
        /// Map scene is entered.
        /// </summary>
        IEnumerator ShowScore()
        {
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_CharacterA[i].gameObject.SetActive(true);
                m_CharacterB[i].gameObject.SetActive(true);
                m_CharacterA[i].transform.localPosition = CharacterAStartPos;
                m_CharacterB[i].transform.localPosition = CharacterBStartPos;
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Walk);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Walk);
                // Each rival turns toward its own slot's vote spot for its side.
                Quaternion _Quaternion = Quaternion.LookRotation(CharacterAVotePos[i] - m_CharacterA[i].transform.position);
                CCAction.RotateTo(m_CharacterA[i].gameObject, _Quaternion.eulerAngles, 0.6f, LeanTweenType.linear);
                _Quaternion = Quaternion.LookRotation(CharacterBVotePos[i] - m_CharacterB[i].transform.position);
                CCAction.RotateTo(m_CharacterB[i].gameObject, _Quaternion.eulerAngles, 0.6f, LeanTweenType.linear);
            }
            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                LeanTween.moveLocal(m_CharacterA[i].gameObject, CharacterAVotePos[i], 3);
                LeanTween.moveLocal(m_CharacterB[i].gameObject, CharacterBVotePos[i], 3);
            }
            yield return new WaitForSeconds(3);
            for (int i = 0; i < m_Roles.Length; i++)
            {
                m_CharacterA[i].Animation.Play(ContestData.CA_Contest_Standby);
                m_CharacterB[i].Animation.Play(ContestData.CA_Contest_Standby);
            }
            yield return new WaitForSeconds(5);
            ZenmeNia.TallenorMainController.EnterScene(TallenorSceneID.Map);
        }
        [Inject]
        public IRateUsService rateUsService { get; set; }
        /// <summary>
        /// Routes the next step after a popup closes. The result popup leads to the rate popup, the
        /// special offer or the map. The special offer leads to the rate popup or the map. "Rateus"
        /// leads to the map. "HowToPlay" resumes EnterScene. Other keys do nothing.
        /// </summary>
        private void OnPopupClosed(string popupKey)
        {
            // The explicit cast runs on every popup close, before the key is checked. It throws
            // InvalidCastException if the injected service is not a RateUsService.
            RateUsService rs = (RateUsService)rateUsService;
            if (popupKey == "ContestResultPop")
            {
                SetGuidOver();
                // Without the FullVersion purchase, the special offer is shown instead, and its
                // own close event continues the flow.
                if (GlobalData.IsPurchased(TallenorStoreID.FullVersion))
                {
                    // When NeverShow is set, the rate popup is skipped and the scene goes straight
                    // to the map.
                    if (rs.NeverShow)
                    {
                        // The entry source is set before EnterScene so it is in place for the
                        // scene change.
                        CCFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Done_Click;
                        TallenorMainController.EnterScene(TallenorSceneID.Map);
                    }
                    else
                    {
                        ZenmeNia.TallenorMainController.ShowPopup("Panel_RateUSPop", TabTale.IModalMaskType.NonMasked);
                    }
                }
                else
                {
                    ZenmeNia.TallenorMainController.ShowPopup("Panel_SpecialOffer", TabTale.IModalMaskType.Masked);
                }
            }
            else if (popupKey == "ContestSpecialOffer")
            {
                if (rs.NeverShow)
                {
                    CCFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Done_Click;
                    TallenorMainController.EnterScene(TallenorSceneID.Map);
                }
                else
                {
                    ZenmeNia.TallenorMainController.ShowPopup("Panel_RateUSPop", TabTale.IModalMaskType.NonMasked);
                }
            }
            else if (popupKey == "Rateus")
            {
                CCFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Done_Click;
                TallenorMainController.EnterScene(TallenorSceneID.Map);
            }
            else if (popupKey == "HowToPlay")
            { HowToPlayShowing = false; }
        }
        /// <summary>
        /// Takes effect only while the first-time flow is still running. It sets the guide step to
        /// 2 and logs the contest completion once per such run.
        /// </summary>
        void SetGuidOver()
        {
            if (!GlobalRecordModel.FirstTimeFlowOver)
            {
                GuideData.Instance.CurGuide = 2;
                ZenmeNia.CCFlurry.LogEvent("FirstTimeFlow_11_Contest_Completed");
            }
        }
    }
}
