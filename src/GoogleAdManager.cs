/*
 * Start initializes the SDK, attaches the GameManager open and close hooks to each ad kind and
 * loads all three. The reward video and the banner are built once, while the interstitial is
 * rebuilt on every request with its own handlers. ShowRewardAd stores the requested type before
 * showing, and the OnAdRewarded handler routes by that stored type.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Google Mobile Ads: the reward video, the half-screen banner and the interstitial. A reward goes
/// to the window that asked for it by its type: 0 the free coin, 1 the result's coin bonus,
/// 2 the trial of a locked plane. A shown ad is replaced by a new request.
/// </summary>
public class GoogleAdManager : MonoBehaviour
{
    public string mAppID = "ca-app-pub-0000000000000000~0000000000";
    public string mRewardAdUnitID = "ca-app-pub-0000000000000000/0000000001";
    public string mHalfBannerAdUnitID = "ca-app-pub-0000000000000000/0000000002";
    public string mInterstitialAdUnitID = "ca-app-pub-0000000000000000/0000000003";

    RewardBasedVideoAd mRewardAd;
    BannerView mHalfBannerAd;
    InterstitialAd mInterstitialAd;

    /// <summary>
    /// Set by ShowRewardAd and read by GetReward when the rewarded event fires; it keeps the last
    /// requested type until the next ShowRewardAd.
    /// </summary>
    int mRewardType;

    void Start()
    {
        MobileAds.Initialize(mAppID);

        mRewardAd = RewardBasedVideoAd.Instance;
        mRewardAd.OnAdOpening += (object tSender, EventArgs tArgs) => GameManager.RewardVideo_AD_Open();
        mRewardAd.OnAdRewarded += (object tSender, Reward tReward) => GetReward();
        // Closing requests the next video whether or not the reward was earned, so
        // GetRewardIsLoaded turns true again once it loads.
        mRewardAd.OnAdClosed += (object tSender, EventArgs tArgs) => DoRequestRewardAd();
        DoRequestRewardAd();

        mHalfBannerAd = new BannerView(mHalfBannerAdUnitID, AdSize.MediumRectangle, AdPosition.Center);
        mHalfBannerAd.OnAdOpening += (object tSender, EventArgs tArgs) => GameManager.HalfScreen_AD_Open();
        mHalfBannerAd.OnAdClosed += (object tSender, EventArgs tArgs) => GameManager.HalfScreen_AD_Close();
        mHalfBannerAd.LoadAd(new AdRequest.Builder().Build());

        RequestInterstitialAd();
    }

    void RequestInterstitialAd()
    {
        // A fresh InterstitialAd per request; its closing handler calls this method again, so each
        // shown interstitial is followed by a new load.
        mInterstitialAd = new InterstitialAd(mInterstitialAdUnitID);
        mInterstitialAd.OnAdOpening += (object tSender, EventArgs tArgs) => GameManager.FullScreen_AD_Open();
        mInterstitialAd.OnAdClosed += (object tSender, EventArgs tArgs) =>
        {
            GameManager.FullScreen_AD_Close();
            RequestInterstitialAd();
        };
        mInterstitialAd.LoadAd(new AdRequest.Builder().Build());
    }

    public bool GetRewardIsLoaded()
    {
        return mRewardAd.IsLoaded();
    }

    public void ShowRewardAd(int tRewardType)
    {
        // Stored before Show so the reward callback can route it; for example ShowRewardAd(1)
        // followed by a reward calls UIWindowResult's GetCoinReward.
        mRewardType = tRewardType;
        mRewardAd.Show();
    }

    public void DoRequestRewardAd()
    {
        mRewardAd.LoadAd(new AdRequest.Builder().Build(), mRewardAdUnitID);
    }

    void GetReward()
    {
        // A type other than 0, 1 or 2 pays nothing.
        switch (mRewardType)
        {
            case 0:
                UIWindowFreeCoin.instance.GetReward_VideoAD();
                break;
            case 1:
                UIWindowResult.instance.GetCoinReward();
                break;
            case 2:
                UIWindowMain.instance.Trial_RewardStart();
                break;
        }
    }

    public void ShowHalfBannerAd()
    {
        mHalfBannerAd.Show();
    }

    public void CloseHalfBannerAd()
    {
        mHalfBannerAd.Hide();
    }

    /// <summary>
    /// An interstitial that has not loaded yet is skipped.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (mInterstitialAd.IsLoaded())
        {
            mInterstitialAd.Show();
        }
    }

    public void CloseInterstitialAd()
    {
        // After this, mInterstitialAd is a new ad that has not loaded yet, so ShowInterstitialAd
        // skips it until the load finishes.
        mInterstitialAd.Destroy();
        RequestInterstitialAd();
    }
}
