/*
 * Holds one banner and one interstitial for the game's scripts. Each request or load call replaces
 * the held ad and starts its load. The Show calls act on the last ad made, so that ad must be
 * requested first.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdControll : MonoBehaviour {

	public string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
	public string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public InterstitialAd interstitial;
	public BannerView bannerView;

	public void LoadInterstitial()
	{
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void RequestBanner()
	{
		bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowBanner()
	{
		bannerView.Show();
	}

	public void ShowInterstitial()
	{
		// An interstitial whose load has not answered yet, or failed, is skipped without any
		// message.
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
}
