// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): reward video, banner and
// interstitial ads. Not that SDK: no ad is fetched or shown. A requested ad is ready
// AdLoad.Seconds of game time later; showing a ready ad opens it, a reward ad rewards, then it
// closes, all at once and all printed. The SDK's own enums (AdPosition, Gender, NativeAdType)
// come from the first commit's files under src/GoogleMobileAds.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("[ads] initialized " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static AdSize MediumRectangle => new AdSize { mName = "300x250" };
        internal string mName;
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>The loading state every ad here shares.</summary>
    internal class AdLoad
    {
        internal const float Seconds = 2f;
        double mReadyTime = double.MaxValue;

        internal void Request(string tWhat)
        {
            mReadyTime = Engine.sTime + Seconds;
            Debug.Log("[ads] " + tWhat + " requested");
        }

        internal bool IsLoaded => Engine.sTime + 1E-06 >= mReadyTime;

        internal void Consume()
        {
            mReadyTime = double.MaxValue;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd sInstance;
        readonly AdLoad mLoad = new AdLoad();

        public static RewardBasedVideoAd Instance => sInstance ?? (sInstance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => mLoad.Request("reward video " + adUnitId);
        public bool IsLoaded() => mLoad.IsLoaded;

        public void Show()
        {
            if (!mLoad.IsLoaded)
            {
                return;
            }
            mLoad.Consume();
            Debug.Log("[ads] reward video opens, is watched to the end, rewards and closes");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        readonly string mAdUnitId;
        readonly AdLoad mLoad = new AdLoad();

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) => mLoad.Request("interstitial " + mAdUnitId);
        public bool IsLoaded() => mLoad.IsLoaded;

        public void Show()
        {
            if (!mLoad.IsLoaded)
            {
                return;
            }
            mLoad.Consume();
            Debug.Log("[ads] interstitial opens and is closed");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            mLoad.Consume();
        }
    }

    /// <summary>Shown from Show until Hide; it opens and closes with them.</summary>
    public class BannerView
    {
        readonly string mAdUnitId;
        readonly AdSize mSize;
        readonly AdPosition mPosition;
        bool mIsShown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mAdUnitId = adUnitId;
            mSize = adSize;
            mPosition = position;
        }

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[ads] banner " + mAdUnitId + " requested");
        }

        public void Show()
        {
            if (!mIsShown)
            {
                mIsShown = true;
                Debug.Log("[ads] banner " + mSize.mName + " shown at " + mPosition);
                OnAdOpening?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Hide()
        {
            if (mIsShown)
            {
                mIsShown = false;
                Debug.Log("[ads] banner hidden");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
