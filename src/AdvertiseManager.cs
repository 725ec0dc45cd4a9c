/*
 * Routes ad requests to mGoogleAd. Rewarded ads are shown when one is loaded and re-requested when
 * not. The half banner is shown or closed on request. Interstitials are shown at once or after a
 * short coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Advertisements;

public class AdvertiseManager : Singleton<AdvertiseManager>
{
    public UnityAdManager mUnityAd;
    public GoogleAdManager mGoogleAd;

    [SerializeField]
    bool mIsGoogleAd;

    public int mRewardType;
    /// <summary>
    /// Counts consecutive Show_RewardAd calls that found no loaded reward ad; a successful show
    /// resets it to 0.
    /// </summary>
    public int mCount;

    #region GoogleAd
    public void Show_RewardAd(int tRewardType)
    {
        if(mGoogleAd.GetRewardIsLoaded())
        {
            mCount = 0;
            mGoogleAd.ShowRewardAd(tRewardType);
        }
        else
        {
            mCount++;
            mGoogleAd.DoRequestRewardAd();

            // From the fifth failed call in a row on (counts 5, 6, 7 and so on), every further
            // failure also shows a toast, in Korean when GameManager.mIsKorean is set.
            if(mCount >= 5)
            {
                if (GameManager.mIsKorean)
                {
                    Singleton<GameManager>.instance.ToastMessage("잔여 광고가 없습니다. 잠시후 다시 시도해주세요.");
                }
                else
                {
                    Singleton<GameManager>.instance.ToastMessage("No have any remaining Ads. Please try again in a few minutes.");
                }
            }
        }
    }

    public void Show_HalfAd()
    {
        mGoogleAd.ShowHalfBannerAd();
    }

    public void Close_HalfAd()
    {
        mGoogleAd.CloseHalfBannerAd();
    }
    #endregion

    #region InterstitialAd
    public void Show_InterstitialAd(bool tIsDelay)
    {
        if(tIsDelay == false)
        {
            mGoogleAd.ShowInterstitialAd();
        }
        else
        {
            StartCoroutine(DelayPop());
        }
    }

    IEnumerator DelayPop()
    {
        yield return new WaitForSeconds(0.2f);
        mGoogleAd.ShowInterstitialAd();
    }

    public void Close_InterstitialAd()
    {
        mGoogleAd.CloseInterstitialAd();
    }
    #endregion
}
