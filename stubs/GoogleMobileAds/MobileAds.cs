// Stand-in for the Google Mobile Ads types (GoogleMobileAds.Api) that the game's AdMob wrapper and
// src/GoogleMobileAds use (the enums AdPosition, Gender, NativeAdType are src's own). An ad loads at once
// (OnAdLoaded), unless a test sets MobileAds.NoFill, then OnAdFailedToLoad; Show of a loaded ad opens and closes
// it at once, and a rewarded video also starts and pays its reward (OnAdRewarded) before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>Test switch: true makes every LoadAd fail with "No fill".</summary>
		public static bool NoFill;
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs { }

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	// What both ad kinds share: loading and the events of a load and a show.
	public abstract class Ad
	{
		protected bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected void Load()
		{
			loaded = !MobileAds.NoFill;
			if (loaded) { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
			else if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		protected bool Open(string what)
		{
			if (!loaded) return false;
			loaded = false;
			Debug.Log("AdMob: " + what + " shown");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			return true;
		}

		protected void Close() { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); }

		public bool IsLoaded() { return loaded; }
		public void Destroy() { loaded = false; }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { Load(); }
		public void Show() { if (Open("interstitial")) Close(); }
	}

	public class RewardBasedVideoAd : Ad
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() { }
		public void LoadAd(AdRequest request, string adUnitId) { Load(); }

		public void Show()
		{
			if (!Open("rewarded video")) return;
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "Reward", Amount = 1 });
			Close();
		}
	}
}
