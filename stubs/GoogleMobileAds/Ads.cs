// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api), which is not rebuilt here: a load is answered
// on a later frame, loaded, or failed while the environment variable ADS_OFFLINE is set (every ad) or ADS_NO_FILL
// names the ad's kind (banner or interstitial); Show prints what the player would see. Only the members that the
// game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	// What BannerView and InterstitialAd share here: loading and showing.
	public class Ad
	{
		readonly string kind, adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected Ad(string kind, string adUnitId)
		{
			this.kind = kind;
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) => AdAnswers.Later(() =>
		{
			loaded = Environment.GetEnvironmentVariable("ADS_OFFLINE") == null && Environment.GetEnvironmentVariable("ADS_NO_FILL") != kind;
			if (loaded)
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
		});

		public bool IsLoaded() => loaded;

		/// <summary>
		/// This prints even when no load has succeeded, whereas the real SDK shows no ad that has
		/// not loaded.
		/// </summary>
		public void Show() => Console.WriteLine("Ad: " + kind + " " + adUnitId + " shown");
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
		{
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
		{
		}
	}

	// Answers the loads in the Update of the frame after they were asked for.
	class AdAnswers : MonoBehaviour
	{
		static AdAnswers host;
		readonly Queue<Action> answers = new Queue<Action>();

		public static void Later(Action answer)
		{
			if (host == null)
			{
				GameObject o = new GameObject("AdAnswers");
				DontDestroyOnLoad(o);
				host = o.AddComponent<AdAnswers>();
			}
			host.answers.Enqueue(answer);
		}

		void Update()
		{
			for (int n = answers.Count; n > 0; n--)
				answers.Dequeue()();
		}
	}
}
