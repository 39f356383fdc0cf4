/*
 * Popup that shows one of three titles at random. The EnterInvitation button closes the popup and
 * sets a static flag that other code can read. The flag is cleared each time the popup registers.
 */
using Game;
using TabTale;
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;



public class InvitationPopup : TallenorGenericPopupBase
{
    [SerializeField]
    private Text invitationTitle;

    public static bool needEnterInivitation = false;
    protected override void OnRegister()
    {
        base.OnRegister();
        needEnterInivitation = false;
        InitUI();
    }
    protected override void OnButtonClickWithButtonName( string buttonName )
    {
        if( buttonName.Equals( "EnterInvitation" ) )
        {
            CloseBtnClick();
            needEnterInivitation = true;
        }
        else
        {
            base.OnButtonClickWithButtonName( buttonName );
        }
    }

    void InitUI()
    {
        string[] titles = new string[3]{ "Teen World Magazine" , "Fashionista news" , "Hot or Not blog" };

        // The int overload of Range excludes the upper bound, so the index is 0, 1 or 2.
        string tTitle = titles[UnityEngine.Random.Range( 0 , titles.Length )];
        invitationTitle.text = tTitle;
    }
}
