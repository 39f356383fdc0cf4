/*
 * A theme-selection button that may be locked behind a rewarded-video unlock. Start finds its
 * child visuals by name, shows the theme id as the title and sets up the state control. A click
 * either attempts the unlock, or logs an analytics event, plays a particle effect, notifies
 * onPhotoClick and marks itself selected. InitPosition must run before Show, because Show tweens
 * back to the position that InitPosition saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

public class CSStartItem : TallenorUINormalButton
{
	[SerializeField] private int coverIndex;

	GameObject selectImage;
	GameObject normalImage;

	TallenorLockableStateControl stateControl;

	[SerializeField] private bool needLock;
	[SerializeField] private string itemId;
	[SerializeField] private UnityEngine.UI.Text coinText;

	public Action<CSStartItem> onPhotoClick = delegate(CSStartItem t) {};

	Text title;
	private Vector3 m_StartPositon;
	private GameButtonStateControl m_StateControl;

	public int PhotoIndex {
		get {
			return coverIndex;
		}
	}

	public bool NeedLockState {
		get {
			return needLock;
		}
	}

	public string ItemThemeID {
		get {
			return itemId;
		}
	}

	protected override void Start ()
	{
		base.Start ();

		// Child objects named "selected", "select_normal" and "title" must exist; Transform lookup
		// returns null otherwise and the .gameObject access throws.
		selectImage = transform.FindChild ("selected").gameObject;
		normalImage = transform.FindChild ("select_normal").gameObject;
		title = transform.FindChild ("title").gameObject.GetComponent<Text>();

		title.text = itemId;
		selectImage.SetActive(false);
		normalImage.SetActive(true);

		InitStateControl();
	}

	protected override void OnClick ()
	{
		// While the item is locked, a click only starts the unlock attempt. Selection happens
		// later through OnReleased, which InitStateControl points back at OnClick.
		if (needLock && m_StateControl.IsLocked)	
		{
			m_StateControl.TryUnlock();
			return;
		}
		
		var info = new Dictionary<string, object>();
		info.Add("Theme", itemId);
		CCFlurry.LogEvent("CoverShoot_Theme_Selected", info);
		GetComponentInChildren<ParticleSystem>().Play();
		onPhotoClick(this);
		SetSelect(true);
	}

	public void SetSelect(bool select)
	{
		selectImage.SetActive(select);
		normalImage.SetActive(!select);
	}

	public void InitPosition()
	{
		m_StartPositon = transform.localPosition;
		// Stores the resting position, then parks the item at local Y 768 so Show can slide it
		// back in.
		transform.SetLocal_Y(768);
	}

	public void Show()
	{
		CCAction.MoveLocal(gameObject, m_StartPositon, 0.8f, LeanTweenType.easeOutBack);
	}

	[TabTale.Inject]
	public TallenorDressStateModel dressStateModel { get; set; }

	public GameButtonStateControl StateControl {
		get {
			return m_StateControl;
		}
	}

	private void InitStateControl()
	{
		if (m_StateControl == null)
		{
			m_StateControl = GetComponentInChildren<GameButtonStateControl>();
		}

		// Items without a lock destroy the lock control object and show the lower reward text.
		// OnClick never reads m_StateControl for them, because the needLock check short-circuits.
		if (!needLock) {
			Destroy(m_StateControl.gameObject);
			coinText.text = "+2000";
			return;
		}

		var lockableItem = new TallenorLockableItemData();
		// The lock id prefixes the theme id; theme "A" becomes "Covershoot_A".
		lockableItem.itemId = "Covershoot_" + itemId;
		lockableItem.storeProductId = Game.TallenorStoreID.AllItems;
		lockableItem.price = 0;
		lockableItem.lockType = TallenorLockType.RV;
		coinText.text = "+4000";

		m_StateControl.InitState(lockableItem, dressStateModel);
		m_StateControl.OnReleased = OnClick;
	}
}
