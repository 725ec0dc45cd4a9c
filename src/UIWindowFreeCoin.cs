/*
 * Free-coin window with two panels. The first panel shows on open, and a finished reward video
 * switches to the second and marks the larger reward. Closing an open window pays 100 coins after
 * a video, or 50 coins with an interstitial ad otherwise. It then plays the coin effect and
 * restarts the free-coin cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowFreeCoin : UIWindow
{
    public bool mIsGetReward = false;
    public GameObject[] mFreeCoinWindow = new GameObject[2];

    public static UIWindowFreeCoin instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowFreeCoin>();
        }
    }

    public override void OnBeforeOpen()
    {
        base.OnBeforeOpen();
        mFreeCoinWindow[0].SetActive(true);
        mFreeCoinWindow[1].SetActive(false);

        mIsGetReward = false;
    }

    public override void OnBeforeClose()
    {
        // The base Close calls this before it sets mIsOpen to false, so the window still counts as
        // open here. A forced close of a window that is not open pays nothing.
        if ((mIsOpen ?? false) == true)
        {
            if (mIsGetReward)
            {
                GameManager.SetChangeUser_Coin(100);
                AnalyticsManager.instance.CustomEvent(AnalyticsCode.FreeCoin, AnalyticsCode.FreeCoin_Ad_Get, 0);
            }
            else
            {
                GameManager.SetChangeUser_Coin(50);
                AdvertiseManager.instance.Show_InterstitialAd(false);
                AnalyticsManager.instance.CustomEvent(AnalyticsCode.FreeCoin, AnalyticsCode.FreeCoin_Get, 0);
            }
            UIWindowMain.instance.GetCoinEffect();

            FreeCoinTimerManager.instance.mFreeCoinBtn_Object.SetActive(false);
            FreeCoinTimerManager.instance.mFreeCoinTimer_Object.SetActive(true);
            GameManager.mExitDataTime = System.DateTime.Now.ToString();
            GameManager.mIsReadyFreeCoin = 0;
            // Resets the countdown to the full cooldown, next to the saved time of this claim.
            GameManager.mFreeCoinTimer = FreeCoinTimerManager.instance.mFreeCoinCoolTime;
        }
        base.OnBeforeClose();
    }

    public void Btn_GetCoin()
    {
        Close();
    }

    public void Btn_PlayRewardAD()
    {
        AdvertiseManager.instance.Show_RewardAd(0);
    }

    public void GetReward_VideoAD()
    {
        mIsGetReward = true;
        mFreeCoinWindow[0].SetActive(false);
        mFreeCoinWindow[1].SetActive(true);
    }
}
