/*
 * Shows a cross-promotion button for the "BUTTON_PAGEABLE" location when the PSDK location manager
 * reports it ready and the device has a network connection. OnEnable resets the click guard,
 * fetches the manager and subscribes to the location-loaded and closed events, which OnDisable
 * removes. A click reports the location and, if ready, shows it and blocks further clicks until
 * the closed event for that location arrives. Impressions and clicks are logged twice, once plain
 * and once with a scene prefix.
 */
using UnityEngine;
using TabTale.Plugins.PSDK;

public class CrossPromoButton : MonoBehaviour
{

    private IPsdkLocationManagerService _locationManager;
    public GameObject CrossPromoBtn;
    /// <summary>
    /// Set when the promo is shown, cleared by OnCrossPromoClosed or the next OnEnable.
    /// </summary>
    private  bool isClicked;
    private string CROSS_PROMO_LOCATION = "BUTTON_PAGEABLE";



    void OnEnable() 
    {
        isClicked = false;
        _locationManager = PSDKMgr.Instance.GetLocationManagerService();

        PsdkEventSystem.Instance.onLocationLoadedEvent += OnPsdkLocationLoaded;
        PsdkEventSystem.Instance.onClosedEvent += OnCrossPromoClosed;

        if (_locationManager != null)
            CrossPromoBtn.SetActive(_locationManager.IsLocationReady(CROSS_PROMO_LOCATION));

        if (_locationManager != null && _locationManager.IsLocationReady(CROSS_PROMO_LOCATION))
        {
            LogEvent("cp_button_Imp");
            LogEvent(GetLoadedLevelName() +"cp_button_Imp");
        }
    }

    void Update()
    {
		// Checked every frame: offline hides the button, and it returns only once the location is
		// ready again.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			CrossPromoBtn.SetActive(false);
		}
		else
		{
			if (!CrossPromoBtn.activeSelf && _locationManager != null && _locationManager.IsLocationReady(CROSS_PROMO_LOCATION))
				CrossPromoBtn.SetActive(true);
		}
    }

    void OnPsdkLocationLoaded(string location, long attributes)
    {
        if (location == CROSS_PROMO_LOCATION)
        {
            Debug.Log("Location CrossPromo Loaded");
            // Must run before LogEvent, which logs nothing while the button is inactive.
            CrossPromoBtn.SetActive(true);
            LogEvent("cp_button_Imp");
            LogEvent(GetLoadedLevelName() + "cp_button_Imp");
        }       
    }

    public void OnCrossPromoClosed(string location, long attributes) 
    {
        if (location == CROSS_PROMO_LOCATION)
        {
            isClicked = false;
        }
    }

    public void CrossPromoButtonClick() 
    {
        if (isClicked || _locationManager == null)
            return;

        _locationManager.ReportLocation(CROSS_PROMO_LOCATION);

        // If not ready, isClicked stays false, so the user can tap again.
        if (_locationManager.IsLocationReady(CROSS_PROMO_LOCATION))
        {
            isClicked = true;
            LogEvent("cp_button_click");
            LogEvent(GetLoadedLevelName() + "cp_button_click");
            _locationManager.Show(CROSS_PROMO_LOCATION);
		}
    }

    public void LogEvent(string eventName, System.Collections.Generic.IDictionary<string, object> eventParameters = null)
    {
        if (CrossPromoBtn.activeSelf)
            PSDKMgr.Instance.GetAnalyticsService().LogEvent(1L, eventName, eventParameters, false);
    }

    void OnDisable()
    {
        // Unsubscribing is skipped when the event system is already gone.
        if (PsdkEventSystem.Instance == null)
            return;

        PsdkEventSystem.Instance.onLocationLoadedEvent -= OnPsdkLocationLoaded;
        PsdkEventSystem.Instance.onClosedEvent -= OnCrossPromoClosed;
    }

    string GetLoadedLevelName()
    {
        string level = Application.loadedLevelName;
        // A scene named "DressupNightclub2" yields "ClubCraze_", so the click event becomes
        // "ClubCraze_cp_button_click"; unmatched scenes give an empty prefix.
        if (level.Contains("DressupHiphop"))
            return "PopShop_";
        if (level.Contains("DressupNightclub"))
            return "ClubCraze_";
        if (level.Contains("Map"))
            return "Selection_";
        if (level.Contains("DressupSportive"))
            return "SunSports_";

        return string.Empty;
    }
}
