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
