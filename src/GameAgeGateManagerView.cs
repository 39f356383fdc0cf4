/*
 * Runs an age-picker popup: a looping vertical wheel of numbered items, one per age from minAge to
 * maxAge plus a single "--" placeholder, which snaps so that one item sits at the centre. Drags
 * move every item directly with the pointer. Arrow presses, taps and the end of a drag instead
 * offset dragRolerTrans from its origin, and Update eases it back to zero while shifting all items
 * by the same world distance, carrying the target item to the centre. SetCurAge reads the centred
 * item's targetAge into curAge, which the OK or back button turns into a birth year.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZenmeNia;
using TabTale;
using TabTale.Plugins.PSDK;

public class GameAgeGateManagerView : TallenorGenericPopupBase
{
	//-------------------------------------------------------------------------
	public int maxAge = 99;
	
	public int minAge;
	
	/// <summary>
	/// InitAgeItems reads this once as the starting age, where the placeholder is inserted. After
	/// that, SetCurAge overwrites it with the centred item's age, or -1 for the placeholder.
	/// </summary>
	public int curAge = 1;
	
	public GameObject scaleParent;
	
	public GameObject scrollRect;

	public GameObject itemPrefab;

	public float itemSizeY = 60f;

	public Color fromColor = new Color(1f, 1f, 1f, 0.5f);

	public Color toColor = Color.white;

	List<GameObject> ageGateItemList = new List<GameObject> ();

	Transform itemUIParent;

	Camera uiCamera;

	public float clickScrollSpeed = 15f;

	public float dragScrollSpeed = 15f;

	/// <summary>
	/// Screen position of the previous drag event; onDragEvent moves the items by the world-space
	/// difference between it and the current position.
	/// </summary>
	Vector3 recrodPos = Vector2.zero;

	Vector2 startDragPos = Vector3.zero;

	public float dragFactor = 10f;

	/// <summary>
	/// Half the wheel's height plus one item. CheckoutItemPos wraps any item whose local y goes
	/// past plus or minus this value.
	/// </summary>
	float limitPosY;

	float totalLengthY;

	/// <summary>
	/// Scroll target: its offset from local zero is the distance still to scroll, and Update uses
	/// that distance up as it eases the roller back to zero.
	/// </summary>
	public Transform dragRolerTrans;
	
	public GameObject disableOkButton;

	public GameObject imageBgUI;

	/// <summary>
	/// Makes InitAgeItems insert the placeholder only once.
	/// </summary>
	bool setDefaultAge = false;


	
	bool isDragItems;

	/// <summary>
	/// Arrow presses and taps set this flag, while a drag's end sets dragToScrollitems; the two
	/// modes differ only in the Lerp speed used.
	/// </summary>
	bool clickToScrollItems = false;

	bool dragToScrollitems = false;

	float dragEndSpeed;

	float startTime;

	float distance;

	protected override void OnRegister ()
	{
		base.OnRegister();

		if (scaleParent == null) 
			scaleParent = gameObject;
		// Must be set before InitAgeItems, which parents the new items under it; the pop-in
		// animation starts only once the wheel is built.
		itemUIParent = scrollRect.transform;

		InitAgeItems ();

		AppearView ();
	}

	protected override void OnUnRegister ()
	{
		itemPrefab = null;
		scrollRect = null;
		scaleParent = null;
		for (int i = 0; i < ageGateItemList.Count; i++) {
			ageGateItemList[i].GetComponent<GameAgeGateDragView>().onClickSignal.RemoveListener(onClickEvent);
			ageGateItemList[i].GetComponent<GameAgeGateDragView>().onBeginDragSignal.RemoveListener(onBeginDragEvent);
			ageGateItemList[i].GetComponent<GameAgeGateDragView>().onDragSignal.RemoveListener(onDragEvent);
			ageGateItemList[i].GetComponent<GameAgeGateDragView>().onEndDragSignal.RemoveListener(onEndDragEvent);
		}
		
		imageBgUI.GetComponent<GameAgeGateDragView>().onBeginDragSignal.RemoveListener(onBeginDragEvent);
		imageBgUI.GetComponent<GameAgeGateDragView>().onDragSignal.RemoveListener(onDragEvent);
		imageBgUI.GetComponent<GameAgeGateDragView>().onEndDragSignal.RemoveListener(onEndDragEvent);
		
		base.OnUnRegister ();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		
		// Drag positions arrive in screen space, so onDragEvent needs the canvas camera to map
		// them into world space.
		uiCamera = imageBgUI.GetComponent<Image>().canvas.worldCamera;
		
		// The background forwards drags too, so the wheel can also be scrolled outside the items;
		// taps on the background are not listened to.
		imageBgUI.GetComponent<GameAgeGateDragView>().onBeginDragSignal.AddListener(onBeginDragEvent);
		imageBgUI.GetComponent<GameAgeGateDragView>().onDragSignal.AddListener(onDragEvent);
		imageBgUI.GetComponent<GameAgeGateDragView>().onEndDragSignal.AddListener(onEndDragEvent);
	}
	
	protected override void OnButtonClickWithButtonName(string buttonName)
	{
		switch (buttonName) {
		case "AgeGateOK":
			IPsdkAudience audience = PSDKMgr.Instance.GetAudience();
			// The birth year is the current year minus the chosen age; for example, age 10 gives
			// the year ten years back.
			audience.SetBirthYear(DateTime.Now.Year - curAge);
			TallenorGcGpgsService.Instance.SetAgeGateAge(curAge) ;
			
			CloseBtnClick();
			
			break;
		case "AgeGateUp":
			onClickArrawButton(true);
			break;
		case "AgeGateDown":
			onClickArrawButton(false);
			break;
		default:
			break;
		}
	}

	//--------------------------------------------------
	// 內部功能函數
	//--------------------------------------------------

	void AppearView ()
	{
		scaleParent.transform.localScale = Vector3.zero;
		// Starts from zero scale, so the popup grows to full size over 0.4 s with an overshoot,
		// unaffected by Time.timeScale.
		LeanTween.scale (scaleParent, Vector3.one, 0.4f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
	}

	public void DisappearView ()
	{
		// Shrinks the popup back to zero and only then closes the modal through its AppModalView.
		LeanTween.scale (scaleParent, Vector3.zero, 0.4f).setIgnoreTimeScale(true).setEase (LeanTweenType.easeInBack).setOnComplete (base.GetComponent<AppModalView>().Close);
	}

	void InitAgeItems ()
	{
		int pCurAge = curAge;
		// curAge is cleared so that SetCurAge, at the end of this method, sets it from whichever
		// item lands in the centre.
		curAge = -1;

		for (int i = minAge; i <= maxAge; i++) {
			GameObject pItem = GameObject.Instantiate (itemPrefab) as GameObject;
			pItem.name = itemPrefab.name + "_" + i;
			pItem.transform.SetParent (itemUIParent);
			pItem.transform.localScale = Vector3.one;
			pItem.GetComponent<RectTransform>().SetHeight(itemSizeY);
			ageGateItemList.Add (pItem);
			int target = i;
			// The k-th created item sits (pCurAge - k) item heights above the centre, so the list
			// runs downward in creation order.
			pItem.transform.localPosition = Vector3.up * itemSizeY * (pCurAge - ageGateItemList.Count);

			// limitPosY and totalLengthY are still zero at this point, so this call only sets
			// scale and colour; the real wrapping happens in the later loop.
			CheckoutItemPos (pItem);

			Text targetText = pItem.GetComponentInChildren<Text>();
			targetText.text = target.ToString();

			Debug.LogError("pCurAge is : " + pCurAge);
			// When the loop reaches the starting age, this item becomes the placeholder with
			// targetAge -1. Stepping i back means that same age is still created on the next pass.
			if(!setDefaultAge && i == pCurAge) {
				target = -1;
				targetText.text = "--";
				i --;
				
				setDefaultAge = true;
			}

			pItem.GetComponent<GameAgeGateDragView>().targetAge = target;

			pItem.GetComponent<GameAgeGateDragView>().onClickSignal.AddListener(onClickEvent);
			pItem.GetComponent<GameAgeGateDragView>().onBeginDragSignal.AddListener(onBeginDragEvent);
			pItem.GetComponent<GameAgeGateDragView>().onDragSignal.AddListener(onDragEvent);
			pItem.GetComponent<GameAgeGateDragView>().onEndDragSignal.AddListener(onEndDragEvent);
		}

		// With the field defaults (ages 0 to 99, starting age 1, height 60) there are 101 items,
		// so limitPosY = 103 * 60 * 0.5 = 3090 and totalLengthY = 101 * 60 + 1 = 6061.
		limitPosY = (ageGateItemList.Count + 2) * itemSizeY * 0.5f;
		totalLengthY = ageGateItemList.Count * itemSizeY + 1; //誤差
	
		dragRolerTrans.localPosition = Vector3.zero;

		// Now that the limits are known, items created far below the centre wrap to the top; with
		// the defaults, the last item at -6000 moves to 61.
		for (int i = 0; i < ageGateItemList.Count; i ++) {
			CheckoutItemPos(ageGateItemList[i]);
		}
		SetCurAge ();
	}

	public void SaveAgeGate ()
	{
	
	}

	void Update ()
	{ 
		if (clickToScrollItems) {
			Vector3 lastRolerPos = dragRolerTrans.position;
			// Each frame the roller covers a Time.deltaTime * speed fraction of its remaining
			// offset, then snaps to zero once it is within 0.05.
			dragRolerTrans.localPosition = Vector3.Lerp(dragRolerTrans.localPosition, Vector3.zero, Time.deltaTime * clickScrollSpeed);
			if(Mathf.Abs(dragRolerTrans.localPosition.y) < 0.05f) {
				dragRolerTrans.localPosition = Vector3.zero;
				clickToScrollItems = false;
			}
			// The world distance the roller just moved is applied to every item, so the wheel
			// turns exactly as far as the roller closed in.
			float diffY = dragRolerTrans.position.y - lastRolerPos.y;
			for (int i = 0; i < ageGateItemList.Count; i++) {
				ageGateItemList[i].transform.position += Vector3.up * diffY;
				CheckoutItemPos(ageGateItemList[i]);
			}
			SetCurAge();
		}

		if (dragToScrollitems) {
			Vector3 lastRolerPos = dragRolerTrans.position;
			dragRolerTrans.localPosition = Vector3.Lerp(dragRolerTrans.localPosition, Vector3.zero, Time.deltaTime * dragScrollSpeed);
			if(Mathf.Abs(dragRolerTrans.localPosition.y) < 0.05f) {
				dragRolerTrans.localPosition = Vector3.zero;
				dragToScrollitems = false;
			}
			float diffY = dragRolerTrans.position.y - lastRolerPos.y;
			for (int i = 0; i < ageGateItemList.Count; i++) {
				ageGateItemList[i].transform.position += Vector3.up * diffY;
				CheckoutItemPos(ageGateItemList[i]);
			}
			SetCurAge();
		}
	}

	void onClickArrawButton (bool pIsUp)
	{
		// Up places the roller one item height below its origin; easing it back lifts every item
		// by one height, bringing the item below the centre into the centre.
		Vector3 offsetVector = pIsUp ? Vector3.down * itemSizeY : Vector3.up * itemSizeY;
		dragRolerTrans.localPosition += offsetVector;
		//清除solver, 防止同時發生滾動行為
		dragToScrollitems = false;
		//使用tween, 逐漸將roller移動到正中央
		clickToScrollItems = true;
	}
	
	void onClickEvent (GameObject pSelectItem)
	{
		//清除solver, 防止同時發生滾動行為
		dragToScrollitems = false;
		// Scrolling is needed only when the tapped item is off centre; placing the roller on it
		// lets Update carry that item to the middle.
		clickToScrollItems = (pSelectItem.transform.localPosition.y != 0);
		dragRolerTrans.position = pSelectItem.transform.position;
	}

	void onBeginDragEvent (PointerEventData eventData)
	{
		dragToScrollitems = false;

		isDragItems = true;
		recrodPos = eventData.position;
		startDragPos = eventData.position;
		startTime = Time.time;
		clickToScrollItems = false;
	}
	
	void onDragEvent (PointerEventData eventData)
	{
		// Both screen positions go through uiCamera and only their y difference is used, so items
		// follow the pointer vertically, one to one in world space.
		Vector3 lastWorldPos = uiCamera.ScreenToWorldPoint(recrodPos);
		Vector3 currentWorldPos =  uiCamera.ScreenToWorldPoint(eventData.position);
		Vector3 direction = new Vector3(0f, (currentWorldPos.y - lastWorldPos.y), 0f);
		for (int i = 0; i < ageGateItemList.Count; i ++) {
			ageGateItemList[i].transform.position += direction;
			CheckoutItemPos(ageGateItemList[i]);
			SetItemScaleAndColor (ageGateItemList[i]);
		}
		recrodPos = eventData.position;
	}

	

	void onEndDragEvent (PointerEventData eventData)
	{
		isDragItems = false;
		// The last frame's pointer delta sets a fling; for example, delta.y = 6 with dragFactor 10
		// puts the roller 60 local units below its origin.
		dragEndSpeed = eventData.delta.y * dragFactor;
		Vector3 offsetVector = Vector3.down * dragEndSpeed;
		dragRolerTrans.localPosition = offsetVector;
		float minDis = float.MaxValue;
		Transform closestTrans = null;
		for (int i = 0; i < ageGateItemList.Count; i++) {
			float dis = Mathf.Abs(ageGateItemList[i].transform.position.y - dragRolerTrans.position.y);
			if (dis < minDis) {
				minDis = dis;
				closestTrans = ageGateItemList[i].transform;
			}
		}
		// Snapping the roller to the item nearest it in world y means the wheel always stops with
		// an item exactly centred.
		dragRolerTrans.position = closestTrans.position;
		dragToScrollitems = true;
	}

	void CheckoutItemPos (GameObject pItem)
	{
		// An item leaving the band of plus or minus limitPosY jumps the wheel's full length to the
		// other end, which makes the list loop.
		if (pItem.transform.localPosition.y < -limitPosY) {
			pItem.transform.localPosition += Vector3.up * totalLengthY;
		} else if (pItem.transform.localPosition.y > limitPosY) {
			pItem.transform.localPosition -= Vector3.up * totalLengthY;
		}

		SetItemScaleAndColor (pItem);
	}

	void SetItemScaleAndColor (GameObject pItem)
	{
		Vector3 fromScale = Vector3.one * 1.2f;
		Vector3 toScale = Vector3.one;
		// Distance from the centre in item heights, clamped to 0..1: at y 0 the text is 1.2 times
		// size in toColor. Beyond one height it is size 1 in fromColor. For example, y 30 with
		// height 60 gives 0.5, scale 1.1 and, with the default colours, alpha 0.75.
		float lerpFactor = Mathf.Clamp (Mathf.Abs (pItem.transform.localPosition.y) / itemSizeY, 0f, 1f);
		Vector3 targetScale = fromScale - (fromScale - toScale) * (lerpFactor);
		pItem.GetComponentInChildren<Text>().transform.localScale = targetScale;
		Color targetColor = toColor - (toColor - fromColor) * (lerpFactor);
		pItem.GetComponentInChildren<Text>().color = targetColor;
	}

	void SetCurAge ()
	{
		float minDis = float.MaxValue;
		GameObject closestItem = null;
		for (int i = 0; i < ageGateItemList.Count; i++) {
			// Uses local y, so the chosen item is the one nearest the wheel's centre line; on a
			// tie, the earlier item in the list wins.
			float dis = Mathf.Abs(ageGateItemList[i].transform.localPosition.y);
			if (dis < minDis) {
				minDis = dis;
				closestItem = ageGateItemList[i];
			}
		}
		if (closestItem == null) {
			return;
		}
		curAge = closestItem.GetComponent<GameAgeGateDragView>().targetAge;
		// The placeholder yields -1, which shows disableOkButton.
		disableOkButton.SetActive (curAge < 0);
	}
	
	protected override bool OnBackButtonPress()
	{
		// Set your birth date here instead of Date Of Birth popup
		if(curAge > 12)
		{
			// The back button records the age only when it is above 12, then closes as usual.
			IPsdkAudience audience = PSDKMgr.Instance.GetAudience();
			audience.SetBirthYear(DateTime.Now.Year - curAge);
			
			TallenorGcGpgsService.Instance.SetAgeGateAge(curAge) ;
			
		}
		
		return base.OnBackButtonPress();
	}
}
