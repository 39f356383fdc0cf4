/*
 * Runs the nail scene: initCharacter sets up the role control and starts role selection, and
 * SetRole then passes the chosen role's nail control to the UI and the guide. Start turns off
 * multi-touch and caches the UI control, so SetRole must come after Start; PlayEnd clears the
 * roles and turns multi-touch back on. The button handlers send Complete to the Hairsalon scene,
 * open the photo popup after a camera move, and route return or role-select presses to
 * OnBackButtonClick. That method uses the shared m_CurSceneStatus, which SetCurSceneStatus lets
 * other code change.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;


namespace Game
{
    public class NailSceneManager : GameGenericSceneBase
    {

        NailRoleControl m_RoleControl;
        CCNailControl m_NailControl;

        [SerializeField]
        Transform m_BraceletsColliderRoot;

        [SerializeField]
        GameObject m_MapButton;

        NailRoleEntity m_Role;

        NailUIControl m_UIControl;

        [SerializeField]
        NailRoleSelectControl m_RoleSelectControl;

        protected override void initCharacter()
        {
            base.initCharacter();
            // PlayEnd later calls Clear on this reference, so it has to be assigned here first.
            m_RoleControl = GetComponent<NailRoleControl>();
            m_RoleControl.InitRole();
            GetComponent<NailRoleSelectControl>().Play();
        }

        public void SetRole(NailRoleEntity role)
        {
            this.m_Role = role;
            // The UI and the guide both read from this nail control, so it is cached before either
            // one is set up.
            m_NailControl = role.NailControl;

            m_UIControl.Show();
            m_UIControl.Init(role.role, m_NailControl);

            // Passing true also finds a guide whose object is inactive.
            GetComponentInChildren<NailGuideControl>(true).InitGuide(m_NailControl.ColliderControl);
        }

        protected override  void Start()
        {
            base.Start();
            // Multi-touch stays off while the scene plays, and PlayEnd turns it back on.
            UnityEngine.Input.multiTouchEnabled = false;
            m_UIControl = GetComponent<NailUIControl>();

            // When the previous scene was Contest, the map button gets the back sprite.
            if (gameGlobalData.FrontSceneID == TallenorSceneID.Contest)
            { 
                TallenorSprite.SetSprite(m_MapButton.GetComponent<Image>(), "btn_back");
            }

            UnityEngine.Input.multiTouchEnabled = false;
        }

        protected override void PlayEnd()
        {
            base.PlayEnd();

            m_RoleControl.Clear();
            UnityEngine.Input.multiTouchEnabled = true;
        }

        protected override void OnButtonClickWithButtonId(ZenmeNia.TallenorUINormalButton button, TallenorUIButtonID pButtonId)
        {
            base.OnButtonClickWithButtonId(button, pButtonId);
            if (pButtonId == TallenorUIButtonID.Common_Complete)
            {
                TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);
            }
            else if (pButtonId == TallenorUIButtonID.Common_Return)
            {
                OnBackButtonClick();
            }
            
        }

        protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName)
        {
            base.OnButtonClickWithButtonName(button, pButtonName);

            if (pButtonName == "nail_photo")
            {
                // Touch input stays blocked until the camera reaches the bracelets; the callback
                // unblocks it before the shot popup opens.
                TallenorMainController.Instance.TouchEnable = false;
                GetComponentInChildren<NailUIControl>().MoveCamera(NailCategory.Bracelets, delegate ()
                {
                    TallenorMainController.Instance.TouchEnable = true;
                    TallenorMainController.ShowPopup("nail_shot", TabTale.IModalMaskType.NonMasked);
                    TallenorAudio.PlaySound(TallenorAudioID.Button_Click_04);
                });
            }
            else if (button.ButtonKey == "nail_select_role")
            {
                OnBackButtonClick();
            }
        }

        protected override void OnBackButtonClick()
        { 
            // In Normal status, back goes to role selection instead of leaving the scene; any
            // other status uses the base handling.
            if (m_CurSceneStatus == GenericSceneStatus.Normal)
            {
                m_RoleSelectControl.OnReturnRole();
            }
            else
            {
                base.OnBackButtonClick();
            }
        }


        public static void PlayParticle(Vector3 pos, string prefabs)
        {
            // The prefab goes under the UI canvas, so the scene position is converted to UI world
            // space before it is placed.
            GameObject pObj = TallenorLoad.Instantiate(prefabs, TallenorMainController.Canvas_UI.transform, TallenorLoad.TransStayOption.Non);
            pObj.transform.position = CCTool.GetSceneToUIWorldPos(pos);
            TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07);
        }


        public void SetCurSceneStatus(GenericSceneStatus sceneStatus) {
            m_CurSceneStatus = sceneStatus;
        }
    }

}
