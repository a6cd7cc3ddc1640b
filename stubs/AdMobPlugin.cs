// Stand-in for the AdMob ad plug-in: a plain ad service with blank ads. There is no ad network
// here: a shown ad is written to stdout, and the player closes an interstitial at once.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public enum AdSize { SMART_BANNER }

	public static event Action InterstitialLoaded, InterstitialFailedToLoad, InterstitialOpened, InterstitialClosed, InterstitialLeftApplication;

	string adUnitId, interstitialId;
	bool bannerLoaded, interstitialLoaded;

	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTesting)
	{
		this.adUnitId = adUnitId;
		this.interstitialId = interstitialId;
	}

	public void RequestAd() { bannerLoaded = !string.IsNullOrEmpty(adUnitId); }

	public void ShowBanner()
	{
		if (bannerLoaded) Debug.Log("banner shown");
	}

	public void HideBanner() { Debug.Log("banner hidden"); }

	/// <summary>Loads a blank interstitial where an interstitial id was given.</summary>
	public void RequestInterstitial()
	{
		interstitialLoaded = !string.IsNullOrEmpty(interstitialId);
		if (interstitialLoaded) InterstitialLoaded?.Invoke(); else InterstitialFailedToLoad?.Invoke();
	}

	/// <summary>Shows a loaded interstitial once; with none loaded it does nothing.</summary>
	public void ShowInterstitial()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Debug.Log("interstitial shown");
		InterstitialOpened?.Invoke();
		InterstitialClosed?.Invoke();
	}
}
