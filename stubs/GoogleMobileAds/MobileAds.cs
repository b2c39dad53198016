// Stand-in for the Google Mobile Ads types (GoogleMobileAds.Api) that the game's AdMob wrapper and
// src/GoogleMobileAds use (the enums AdPosition, Gender, NativeAdType are src's own). LoadAd loads an ad at once,
// unless a test sets MobileAds.NoFill (then nothing loads); Show of a loaded ad logs it and closes it at once
// (OnAdClosed), and a rewarded video pays its reward (OnAdRewarded) before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>Test switch: true means no ad loads (no fill).</summary>
		public static bool NoFill;
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class Reward : EventArgs { }

	// What both ad kinds share: loading, and a show that ends at once.
	public abstract class Ad
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;

		protected void Load() { loaded = !MobileAds.NoFill; }

		protected bool Open(string what)
		{
			if (!loaded) return false;
			loaded = false;
			Debug.Log("AdMob: " + what + " shown");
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
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() { }
		public void LoadAd(AdRequest request, string adUnitId) { Load(); }

		public void Show()
		{
			if (!Open("rewarded video")) return;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
			Close();
		}
	}
}
