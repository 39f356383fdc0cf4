/*
 * Popup that takes a screenshot on Start, saves it to a file and shows it as a sprite. Save sends
 * the file path through the injected signal and closes the popup in the callback. Closing destroys
 * the texture.
 */
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;
using Game;

public class NailShotView : TallenorGenericPopupBase {
    [SerializeField]
    private Image m_Picture;
    private string m_SavePath;
    private Texture2D m_ShotTexture;

    [Inject]
    public SaveImageSignal m_SavePhotoSingal { get; set; }

    protected override void Start()
    {
        base.Start();
        Shoot();
    }

    void Shoot() {

        float cameraPosX = Camera.main.transform.position.x;
        // The camera is moved along X for the capture only and is put back afterwards.
        Camera.main.transform.Set_X(0.06f);
        // The width keeps a 700:525 ratio to the screen height: with a height of 1080, the width
        // is 1440.
        m_ShotTexture = CCShot.GetScreenShotWithRect(new Rect(0,0, Screen.height * 700f / 525f, Screen.height), null, TextureFormat.RGB24);

        m_SavePath = CCShot.SaveTexture("PartyEntrance_Photo", m_ShotTexture);
        m_Picture.sprite = CCTool.TextureToSprite(m_ShotTexture);

        Camera.main.transform.Set_X(cameraPosX);
    }

    private bool inSave;
    protected override void OnButtonClickWithButtonId(TallenorUIButtonID buttonID)
    {
        base.OnButtonClickWithButtonId(buttonID);
        // Once a save starts, every later button press is ignored until the callback closes the
        // popup.
        if (inSave)
            return;
        if (buttonID == TallenorUIButtonID.Popup_Save)
        {
            inSave = true;
            m_SavePhotoSingal.Dispatch(m_SavePath, (t)=>{ CloseBtnClick(); });
        }
    }

    protected override void ClosePopup()
    {
        base.ClosePopup();
        Destroy(m_ShotTexture);
    }
}
