/*
 * Drives a menu banner and interstitial ads through the AdMobPlugin on the same object, and pays
 * coins when an interstitial is closed. Start creates the banner and passes the interstitial id,
 * while OnEnable and OnDisable attach and detach handlers for the plugin's static interstitial
 * events. Because the loaded handler shows the ad at once, requestInter both requests and displays
 * an interstitial.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AdMobPlugin))]
public class testGPGMenu : MonoBehaviour
{
    private AdMobPlugin admob;
    private const string AD_UNIT_ID = "YOUR_MENU_BANNER_AD_UNIT_ID";
	private const string INTERSTITIAL_ID = "YOUR_MENU_INTERSTITIAL_AD_UNIT_ID";
	public int hidden = 1;
	/// <summary>
	/// Set to 0 by showInterstitial and to 1 when an interstitial closes.
	/// </summary>
	public int closedInter;

    // Use this for initialization
    public void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void Start()
    {
        admob = GetComponent<AdMobPlugin>();
        
        admob.CreateBanner(AD_UNIT_ID,  AdMobPlugin.AdSize.SMART_BANNER,  true, INTERSTITIAL_ID, false);
    }
    
    void OnEnable()
    {
        // These events are static, so the handlers must be removed in OnDisable or the plugin
        // keeps calling this component after it is disabled.
        AdMobPlugin.InterstitialClosed += HandleInterstitialClosed;
        AdMobPlugin.InterstitialFailedToLoad += HandleInterstitialFailedToLoad;
        AdMobPlugin.InterstitialLeftApplication += HandleInterstitialLeftApplication;
        AdMobPlugin.InterstitialOpened += HandleInterstitialOpened;
        AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
    }

    void OnDisable()
    {
        AdMobPlugin.InterstitialClosed -= HandleInterstitialClosed;
        AdMobPlugin.InterstitialFailedToLoad -= HandleInterstitialFailedToLoad;
        AdMobPlugin.InterstitialLeftApplication -= HandleInterstitialLeftApplication;
        AdMobPlugin.InterstitialOpened -= HandleInterstitialOpened;
        AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
    }
    /// <summary>
    /// GetInt returns 0 for a missing "Coins" key, so the first close stores 7. An active object
    /// tagged "black" must exist, or the SetActive call throws.
    /// </summary>
    void HandleInterstitialClosed() {closedInter=1; PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins")+7); GameObject.FindGameObjectWithTag("black").SetActive(false); Debug.Log("InterstitialClosed"); }
    void HandleInterstitialFailedToLoad() { Debug.Log("InterstitialFailedToLoad"); }
    void HandleInterstitialLeftApplication() { Debug.Log("InterstitialLeftApplication"); }
    void HandleInterstitialOpened() { Debug.Log("InterstitialOpened"); }
    void HandleInterstitialLoaded()
    {
        admob.ShowInterstitial();
    }
    public void requestInter()
    {
        admob.RequestInterstitial();
    }
	public void showInterstitial () {
		closedInter = 0;
		// When this request completes, the loaded handler shows the ad as well.
		admob.RequestInterstitial();
		admob.ShowInterstitial();
	}
	public void bannerHide()
    {
		admob.HideBanner();
        hidden = 1;
	}
}
