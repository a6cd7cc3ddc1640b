/*
 * Shows an AdMob smart banner from a component that survives scene loads. Start gets the
 * AdMobPlugin on the same object, creates the banner, requests an ad and hides it, then shows it
 * once if hidden is still true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AdMobPlugin))]
public class Banner : MonoBehaviour
{
    private AdMobPlugin admob;
    private const string AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
	private const string INTERSTITIAL_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public bool hidden = true;

    // Use this for initialization
    public void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void Start()
    {
        admob = GetComponent<AdMobPlugin>();

        admob.CreateBanner(AD_UNIT_ID,  AdMobPlugin.AdSize.SMART_BANNER,  false, string.Empty, false);
        admob.RequestAd();
        admob.HideBanner();
        // With hidden left true the banner is shown right after being hidden; set it false
        // beforehand and the banner stays hidden.
        if (hidden==true)
        {
            admob.ShowBanner();
            hidden = false;
        }
    }
}
