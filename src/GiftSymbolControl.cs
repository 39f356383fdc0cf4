/*
 * Finds and hides its "gift_symbol" child on register and reads the scene id from the
 * MapHouseButton on the same object. The private UpdateSymbol only returns early on a scene
 * mismatch and the public one has no body. As a result, the symbol stays hidden unless other code
 * activates it through GiftSymbol.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Game;
using ZenmeNia;
using TabTale;

public class GiftSymbolControl : GameView
{
    [SerializeField]
    private TallenorSceneID sceneType;
    private GameObject giftSymbol;
    public GameObject GiftSymbol
    {
        get { return giftSymbol; }
    }
    private TallenorSceneID sceneId;
    private MapHouseButton button;
    private bool haveGiftSymbol;
    private Camera mRenderCamera;
		[Inject]
    public GameGlobalData globalData { get; set; }

		[Inject]
		public TallenorMainController mainControl { get; set; }

    protected override void OnRegister()
    {
        InitUI();

        base.OnRegister();
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();

    }


    private void InitUI()
    {
        giftSymbol = transform.FindChild("gift_symbol").gameObject;
        giftSymbol.SetActive(false);
        haveGiftSymbol = false;
        button = gameObject.GetComponent<MapHouseButton>();
        // Needs a MapHouseButton on this same object; otherwise GetComponent returns null and
        // reading sceneId throws.
        sceneId = button.sceneId;
    }


    private void UpdateSymbol(GameObject target, TallenorSceneID type, Vector3 screenpos)
    {
        if (sceneType != type)
        {
            return;
        }
    }

    public void UpdateSymbol()
    {

    }

}
