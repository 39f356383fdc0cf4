using ZenmeNia;

namespace Game
{
    /// <summary>
    /// The hair salon: the line-up of HairSalonRoleControl, where a tap picks the character to wash
    /// and style (HairsalonRoleSelectControl). Back returns from her to the line-up, and from the
    /// line-up leaves the scene; the scene's end puts each character's saved hair back.
    /// </summary>
    public class GameHairSalonScenceManager : GameGenericSceneBase
    {
        HairSalonRoleControl m_RoleControl;

        [UnityEngine.SerializeField]
        HairsalonRoleSelectControl m_RoleSelectControl;

        [Inject]
        public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

        /// <summary>
        /// Entered from another scene (the contest), back and Next return there.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            if (gameGlobalData.BackToSceneID != TallenorSceneID.None)
            {
                BackSceneID = gameGlobalData.BackToSceneID;
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            completePsSignal.AddListener(OnPlayCompletePS);
        }

        protected override void RemoveListeners()
        {
            completePsSignal.RemoveListener(OnPlayCompletePS);
            base.RemoveListeners();
        }

        /// <summary>
        /// A washing step is over: her finished effect plays.
        /// </summary>
        private void OnPlayCompletePS(HairsalonCategory category)
        {
            m_RoleControl.PlayFinishedEffect();
        }

        /// <summary>
        /// The line-up and its taps are the hair salon's own, so the base's roles stay unset and its
        /// tap-to-camera does not run.
        /// </summary>
        protected override void initCharacter()
        {
            m_RoleControl = GetComponent<HairSalonRoleControl>();
            m_RoleControl.InitRoleList();
            m_RoleSelectControl.Play();
        }

        /// <summary>
        /// The base takes the main roles here only to hide them for the next scene.
        /// </summary>
        protected override void cleanCharacter()
        {
            base.initCharacter();
            base.cleanCharacter();
        }

        protected override void PlayEnd()
        {
            base.PlayEnd();
            if (m_RoleControl.GetSceneCompleteEnable())
            {
                GameCenterData.Instance.AddHairSalonConmpleteTimes();
            }
            m_RoleControl.PlayEnd();
            m_RoleControl.SendMessage("ClearCharacter");
        }

        protected override void OnButtonClickWithButtonId(TallenorUINormalButton button, TallenorUIButtonID pButtonId)
        {
            base.OnButtonClickWithButtonId(button, pButtonId);
            if (pButtonId == TallenorUIButtonID.Common_Back || pButtonId == TallenorUIButtonID.Common_Return)
            {
                OnBackButtonClick();
            }
            else if (pButtonId == TallenorUIButtonID.Common_Complete && gameGlobalData.BackToSceneID != TallenorSceneID.None)
            {
                TallenorMainController.EnterScene(gameGlobalData.BackToSceneID);
            }
        }

        protected override void OnBackButtonClick()
        {
            // With a character chosen, back returns to the line-up; otherwise it leaves the scene.
            if (m_CurSceneStatus == GenericSceneStatus.Normal)
            {
                m_RoleSelectControl.OnReturnRole();
            }
            else
            {
                base.OnBackButtonClick();
            }
        }

        public void SetCurSceneStatus(GenericSceneStatus sceneStatus)
        {
            m_CurSceneStatus = sceneStatus;
        }
    }
}
