using System.Collections;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenmeNia
{
	/// <summary>
	/// The app's root: it lives through every scene, builds the app context, the UI camera and canvas,
	/// changes scenes behind the loading transition, opens popups and passes the back key on.
	/// </summary>
	public class TallenorMainController : MonoBehaviour
	{
		private const string LoadingPrefab = "GameLoading";
		private const float UICameraSize = 5f;

		private const string MiniStorePrefab = "MiniStorePopup";

		private TallenorRoot m_Context;

		public static TallenorMainController Instance { get; private set; }

		public static Camera UICamera { get; private set; }

		public static Canvas Canvas_UI { get; private set; }

		public static TallenorAdsControl AdsControl
		{
			get { return TallenorRoot.GetInstance<TallenorAdsControl>(); }
		}

		/// <summary>
		/// Off while a transition or an animation must not be interrupted: buttons then ignore touches.
		/// </summary>
		public bool TouchEnable { get; set; }

		private void Awake()
		{
			Instance = this;
			TouchEnable = true;
			DontDestroyOnLoad(gameObject);
			TallenorAudio.Init(new GameAudioData());

			GameObject cameraObj = new GameObject("UICamera");
			cameraObj.transform.SetParent(transform, false);
			cameraObj.transform.localPosition = new Vector3(0, 0, -10);
			UICamera = cameraObj.AddComponent<Camera>();
			UICamera.orthographic = true;
			UICamera.orthographicSize = UICameraSize;

			GameObject canvasObj = new GameObject("Canvas_UI", typeof(RectTransform));
			canvasObj.transform.SetParent(transform, false);
			Canvas_UI = canvasObj.AddComponent<Canvas>();
			Canvas_UI.worldCamera = UICamera;
			canvasObj.transform.localScale = Vector3.one * (UICameraSize * 2f / Screen.height);

			m_Context = new TallenorRoot(this);
			gameObject.AddComponent<DailyBounsRecordModule>();

			FingerGestures gestures = gameObject.AddComponent<FingerGestures>();
			gestures.OnFingerDown += e => TallenorRoot.GetInstance<DownEventSignal>().Dispatch(e);
			gestures.OnTap += g => TallenorRoot.GetInstance<TapGestureSignal>().Dispatch(g);
			gestures.OnDrag += g => TallenorRoot.GetInstance<DragGestureSignal>().Dispatch(g);
			gestures.OnPinch += g => TallenorRoot.GetInstance<PinchGestureSignal>().Dispatch(g);
		}

		private void Start()
		{
			StartCoroutine(Transition(null));
		}

		private void Update()
		{
			if (!Input.GetKeyDown(KeyCode.Escape) || !TouchEnable)
			{
				return;
			}
			TallenorGenericPopupBase popup = TallenorGenericPopupBase.Top;
			if (popup != null)
			{
				popup.HandleBackKey();
			}
			else if (TallenorGenericSceneBase.Current != null)
			{
				TallenorGenericSceneBase.Current.HandleBackKey();
			}
		}

		public static void EnterScene(TallenorSceneID sceneID)
		{
			Instance.StartCoroutine(Instance.Transition(sceneID.ToString()));
		}

		public static IModalHandle ShowPopup(string popupName, IModalMaskType maskType)
		{
			return TallenorRoot.GetInstance<IModalityManager>().Add(new AppModalHandle(popupName, maskType), false, false);
		}

		/// <summary>
		/// Opens the mini store, which offers the given product.
		/// </summary>
		public static void ShowMiniStorePopup(TallenorStoreID storeID, TallenorMiniStoreOpenType openType)
		{
			Debug.Log("MiniStore: " + storeID + " (" + openType + ")");
			ShowPopup(MiniStorePrefab, IModalMaskType.Masked);
		}

		/// <summary>
		/// Covers the screen, loads the scene (none at the start, when the first scene is already
		/// there), and uncovers it; touch is off meanwhile.
		/// </summary>
		private IEnumerator Transition(string sceneName)
		{
			TouchEnable = false;
			GameObject loading = TallenorLoad.Instantiate(LoadingPrefab, Canvas_UI.transform, TallenorLoad.TransStayOption.Non);
			TallenorSceneTransitionBase transition = loading.GetComponent<TallenorSceneTransitionBase>();
			yield return StartCoroutine(transition.TransitionInAsync());
			if (sceneName != null)
			{
				AsyncOperation load = SceneManager.LoadSceneAsync(sceneName);
				while (!load.isDone)
				{
					yield return null;
				}
			}
			yield return StartCoroutine(transition.TransitionOutAsync());
			Destroy(loading);
			TouchEnable = true;
			if (TallenorGenericSceneBase.Current != null)
			{
				TallenorGenericSceneBase.Current.LoadingFinished();
			}
		}
	}
}
