/*
 * Handles one clickable gift box on the daily reward panel. A ControlRewardItem dispatch brightens
 * or greys all of its images and toggles ButtonEnable. Opening the box, by click or OpenAuto,
 * plays sprite frames and then picks a reward: a random one once the guide is over, otherwise 250
 * gold. A dress is purchased and handed to RemoveDressRewardItem, while gold raises
 * GenerCoinGroundSignal. ShowGift shows a random reward straight away with no animation.
 * HaveOpenGift and AutoOpenOnFinish block repeated opening.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game;
using strange.extensions.mediation.impl;
using ZenmeNia;
using TabTale;

public class DailyRewardItemView : GameView, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{

		public DailyRewardItemData mItemData;
		/// <summary>
		/// A one-shot callback, cleared right after it runs on the first open.
		/// </summary>
		public System.Action OnButtonClick;
		public bool HaveOpenGift;
		private Vector3 DefaultSacle;
		public bool AutoOpenOnFinish;//first day can auto open after have reward recode
		private GameObject giftBoxPanel;
		private GameObject awardEffect;
		public GameObject awardItemIcon;
		private Text coinNumText;
		public bool ButtonEnable;

		/// <summary>
		/// Stays null until initUI runs; UpdateAllImageColor ignores signals before then.
		/// </summary>
		private Image[] allImage;
		[SerializeField]
		private Sprite[] GiftBoxAnim;
		private float Pos_Y;

	[Inject]
	public ControlRewardItem mControlRewardItem { get; set; }

	[Inject]
	public GenerCoinGroundSignal generCoinGroundSignal { get; set; }

	[Inject]
	public TallenorDressStateModel dressStateModel { get; set; }

	public TallenorMainController mainControl
	{
			get { return TallenorMainController.Instance; }
	}

	public GameObject AwardEffect
	{
			get { return awardEffect; }
	}

		protected override void OnRegister()
		{
				base.OnRegister();
				initUI();

				mControlRewardItem.AddListener(UpdateAllImageColor);
		}
		protected override void OnUnRegister()
		{
				base.OnUnRegister();
				mControlRewardItem.RemoveListener(UpdateAllImageColor);
		}
		private void initUI()
		{

				giftBoxPanel = transform.FindChild("gifticon").gameObject;
				awardEffect = transform.FindChild("Awardeffect").gameObject;
				awardItemIcon = transform.FindChild("AwardIcon").gameObject;
				coinNumText = awardItemIcon.transform.FindChild("coinNum").GetComponent<Text>();
				// Collected while the icon and effect are still active, so their images are
				// included. By default, images on children that are already inactive are left out.
				allImage = transform.GetComponentsInChildren<Image>();
				awardEffect.SetActive(false);
				awardItemIcon.SetActive(false);
				HaveOpenGift = false;
				AutoOpenOnFinish = false;
				// The rest scale and Y are cached so the press effect and the bounce always return
				// to them.
				DefaultSacle = transform.localScale;
				Pos_Y = transform.localPosition.y;

		}

		public void OnPointerClick(PointerEventData eventData)
		{
				if (!ButtonEnable)
				{
						return;
				}
				if (AutoOpenOnFinish)
				{
						return;
				}
				if (HaveOpenGift)
				{
						return;
				}

				// OpenGift checks HaveOpenGift itself, so the flag must be set only after this
				// call.
				OpenGift();
				HaveOpenGift = true;
				if (OnButtonClick != null)
				{
						OnButtonClick();
						OnButtonClick = null;
				}
		}


		/// <summary>
		/// Returns 0.4 s for the caller to wait, or 0 if already open. Unlike a click, it ignores
		/// ButtonEnable and AutoOpenOnFinish.
		/// </summary>
		public float  OpenAuto()
		{
				if (HaveOpenGift)
				{
						return 0;
				}

				OpenGift();
				HaveOpenGift = true;
				if (OnButtonClick != null)
				{
						OnButtonClick();
						OnButtonClick = null;
				}
				return 0.4f;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
				if (!ButtonEnable)
				{
						return;
				}
				if (HaveOpenGift)
				{
						return;
				}
				if (AutoOpenOnFinish)
				{
						return;
				}

				// Grows 10% while held. Release always restores the cached scale, even if the
				// press was ignored.
				transform.localScale = DefaultSacle * 1.1f;
		}

		public void OnPointerUp(PointerEventData eventData)
		{

				transform.localScale = DefaultSacle;
		}

		public float ShowGiftAnim()
		{
				if (HaveOpenGift)
				{
						return 0;
				}
				if (!ButtonEnable)
				{
						return 0;
				}
				if (AutoOpenOnFinish)
				{
						return 0;
				}
				StartCoroutine(GiftAnim());
				// Returns 0.2 even though the bounce takes 0.4 s in total.
				return 0.2f;
		}

		private IEnumerator GiftAnim()
		{
				LeanTween.moveLocalY(gameObject, Pos_Y + 10, 0.2f).setEase(LeanTweenType.easeOutSine);
				yield return new WaitForSeconds(0.2f);
				LeanTween.moveLocalY(gameObject, Pos_Y, 0.2f).setEase(LeanTweenType.easeInSine);
				yield return new WaitForSeconds(0.2f);
		}

		public void OpenGift()
		{
				if (HaveOpenGift)
				{
						return;
				}
				TallenorAudio.PlaySound(TallenorAudioID.Box_Click, false);
				StartCoroutine(OpenGiftAnim());
		}

		private IEnumerator OpenGiftAnim()
		{

					bool guideOver = GuideData.Instance.GuideOver;
					 DailyRewardItemData getGiftData = null;
					  if(guideOver)
					{
					  getGiftData = DailyBounsData.Instance.GetRandomReward();
					 
					 }
					  else
					{
					   // During the guide the reward is always 250 gold, and nothing is drawn from
					   // the random pool.
					   getGiftData = new DailyRewardItemData(DailyRewardType.Gold , 250);
					}
					 
				
				
				mItemData = getGiftData;

				// Each frame waits 0.1 s first, so 4 frames plus the final wait take 0.5 s before
				// the reward shows.
				for (int i = 0; i < GiftBoxAnim.Length; i++)
				{
						yield return new WaitForSeconds(0.1f);
						giftBoxPanel.GetComponent<Image>().sprite = GiftBoxAnim[i];
				}

				yield return new WaitForSeconds(0.1f);

				giftBoxPanel.SetActive(false);
				SetGiftIcon();
		}

		private void SetGiftIcon()
		{
				DailyRewardType type = mItemData.type;
				awardItemIcon.SetActive(true);
				// The icon starts at zero scale so the tweens below pop it in.
				awardItemIcon.transform.localScale = Vector3.zero;
				awardEffect.SetActive(true);
				if (type == DailyRewardType.Dress)
				{
						coinNumText.gameObject.SetActive(false);
						Image icon = awardItemIcon.GetComponent<Image>();
						mItemData.itemData.LoadIconImage(icon, true);
						icon.transform.localPosition = Vector3.zero;
						LeanTween.scale(awardItemIcon, Vector3.one * 0.7f, 0.1f);
						// A dress reward is granted through the dress model and then passed to
						// RemoveDressRewardItem.
						dressStateModel.PurchaseItem(mItemData.itemData.id);
						DailyBounsData.Instance.RemoveDressRewardItem(mItemData);
						awardEffect.SetActive(true);
				}
				else
				{
						coinNumText.text = mItemData.CoinNum.ToString();

						// Gold is not added here; the signal only carries this transform and the
						// amount.
						generCoinGroundSignal.Dispatch(transform, mItemData.CoinNum);
						LeanTween.scale(awardItemIcon, Vector3.one, 0.1f);
				}
		}

		public void ShowGift() //first day can auto open after have reward recode
		{
				if (AutoOpenOnFinish)
				{
						return;
				}
				// The flag is set first, so repeat calls return early and pointer handlers stop
				// reacting.
				AutoOpenOnFinish = true;
				giftBoxPanel.SetActive(false);
				showGiftInbox();
		}

		private void showGiftInbox()
		{
				// Always draws a random reward, whatever the guide state.
				DailyRewardItemData item = DailyBounsData.Instance.GetRandomReward();
				mItemData = item;
				DailyRewardType type = item.type;
				if (type == DailyRewardType.Dress)
				{
						coinNumText.gameObject.SetActive(false);
						Image icon = awardItemIcon.GetComponent<Image>();
						mItemData.itemData.LoadIconImage(icon, true);
						icon.transform.localPosition = Vector3.zero;
						// Scale is set directly here instead of being tweened as in SetGiftIcon.
						icon.transform.localScale = Vector3.one * 0.7f;
				}
				else
				{
						coinNumText.text = mItemData.CoinNum.ToString();
				}

				awardItemIcon.SetActive(true);
		}

		public void ShowGetRward()
		{

		}

		private void UpdateAllImageColor(bool light)
		{
				if (allImage == null)
				{
						return;
				}
				// Opened gifts keep their current colors and ButtonEnable value.
				if (HaveOpenGift)
				{
						return;
				}
				foreach (var item in allImage)
				{
						if (light)
						{
								item.color = Color.white;
								// ButtonEnable is only changed inside the loop, so with no images
								// it keeps its old value.
								ButtonEnable = true;
						}
						else
						{
								item.color = new Color(0.5f, 0.5f, 0.5f, 1);
								ButtonEnable = false;
						}
				}
		}
}
