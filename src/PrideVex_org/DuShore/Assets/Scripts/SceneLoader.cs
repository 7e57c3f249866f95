/*
 * Holds the loading screen until both the interstitial and the banner have reported a load
 * outcome, then opens MainScene. Both ads feed the same two counters through shared handlers. When
 * both fail, an alert appears instead, and its OK button opens MainScene.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using TheNextFlow.UnityPlugins;

public class SceneLoader : MonoBehaviour {
	private int failCount = 0;
	private int loadCount = 0;
	public GameObject Adsmanager;

	void Start ()
	{
		failCount = 0;
		loadCount = 0;
		GoogleMobileAdControll adscontroller = Adsmanager.GetComponent<GoogleMobileAdControll>();
		adscontroller.LoadInterstitial();
		adscontroller.RequestBanner();
		adscontroller.interstitial.OnAdLoaded += HandleAdLoaded;
		adscontroller.interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
		
		adscontroller.bannerView.OnAdLoaded += HandleAdLoaded;
		adscontroller.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		loadCount++;
		Debug.Log("load count: "+loadCount);
		
		// The second outcome to arrive, whether it comes from the interstitial or the banner,
		// triggers the scene load.
		if(loadCount + failCount == 2)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("MainScene");
		}
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		failCount++;
		
		// Two failures means neither ad loaded. One load plus one failure goes to the else branch
		// instead, so whichever handler sees the second outcome loads the scene.
		if(failCount == 2)
		{
			MobileNativePopups.OpenAlertDialog("No Internet", "Please connect to the internet", "OK", () =>  UnityEngine.SceneManagement.SceneManager.LoadScene ("MainScene"));
		}
		else if(loadCount + failCount == 2)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("MainScene");
		}
	}
}
