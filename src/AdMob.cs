using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's Google Mobile Ads wrapper, a child of Static: Show shows an interstitial, and
/// ShowRewardBasedVideo pays the store's AD_GOLD item the way UnityAds does. Each ad is loaded
/// again after it closes.
/// </summary>
public class AdMob : MonoBehaviour
{
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;
    // The plugin's events may come from another thread, so the reward is paid in Update.
    bool bReward = false;

    void Awake()
    {
        //ID 등록
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    void Update()
    {
        if (bReward)
        {
            bReward = false;
            Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemGold(UnityEngine.Advertisements.ShowResult.Finished);
        }
    }

    void RequestInterstitial()
    {
        if (interstitial != null)
            interstitial.Destroy();

        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
        interstitial.OnAdClosed += (sender, args) => RequestInterstitial();
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), "YOUR_ADMOB_REWARDED_ID");
    }

    /// <summary>
    /// An interstitial not yet loaded is skipped and asked for again.
    /// </summary>
    public void Show()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
        else
            RequestInterstitial();
    }

    /// <summary>
    /// A video not loaded counts as a failure in RECORD.ADS_FAIL; after five the store uses Unity
    /// Ads instead.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Static.GetInstance.PlayerC.record.AddRecordData(PLAYER.RECORD.ADS_FAIL, 1);
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(62));
            RequestRewardBasedVideo();
        }
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        bReward = true;
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
