/*
 * Continue prompt. Opening prices the continue at 50 plus 50 per continue already used, shows the
 * user's coins, fills the gauge and starts a countdown coroutine that drains it. Every 0.1 seconds
 * the target fill drops by 0.015, and Update eases the shown fill toward it. A full gauge
 * therefore empties in about 6.6 seconds, and the window then cancels into the result window.
 * Paying coins continues the flight and closes the window. Not having enough coins, or pressing
 * the shop button, opens the coin shop and stops the countdown, which the shop restarts when it
 * closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIWindowContinueMsg : UIWindow
{
    public TextMeshProUGUI mContinueCost_Text;
    public TextMeshProUGUI mContinue_UserCoinText;
    public Image mContinueGuage_Img;

    WaitForSeconds mTimeSec = new WaitForSeconds(0.1f); 

    public bool mIsContinueTime = false;
    bool mIsContinue = false;
    Coroutine mContinueTimer;

    float mGuageNum = 0.0f;
    public static UIWindowContinueMsg instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowContinueMsg>();
        }
    }

    public override void OnBeforeOpen()
    {
        base.OnBeforeOpen();
        // With a continue count of 2 the cost is 50 + 50 * 2 = 150. Btn_DoContinue_Coin uses the
        // same formula.
        mContinueCost_Text.SetText((50 + 50 * GameManager.mContinueCount).ToString());
        mContinue_UserCoinText.SetText(GameManager.GetUser_Coin().ToString());
        mGuageNum = 1.0f;
        mContinueGuage_Img.fillAmount = mGuageNum;

        mIsContinueTime = true;
        mIsContinue = false;
        // The coin shop reads this flag to choose Retry analytics and to restart this countdown
        // when it closes.
        GameManager.mIsActive_Continue = true;
        SoundManager.StopBGMSound();
    }

    public override void Open(bool tForce = false)
    {
        base.Open(tForce);

        if(!tForce)
        {
            GameManager.mUse_Joystick = false;
        }
    }

    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        SoundManager.instance.Effect_MenuWindow_Pop();
        AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_Level, GameManager.mPlayerData.mFlight_Level);
        // The guard keeps a forced reopen from starting a second countdown.
        if (mContinueTimer == null)
        {
            mContinueTimer = StartCoroutine(ContinueTimer());
        }
    }

    private void Update()
    {
        if (mIsContinueTime)
        {
            // Moves the fill 10% of the remaining distance each frame, so the shown fill trails
            // the target.
            mContinueGuage_Img.fillAmount = Mathf.Lerp(mContinueGuage_Img.fillAmount, mGuageNum, 0.1f);
        }
    }

    IEnumerator ContinueTimer()
    {
        while (mIsContinueTime)
        {
            mGuageNum -= 0.015f;
            if (mGuageNum > 0)
            {
                
            }
            else
            {
                mContinueGuage_Img.fillAmount = 0;
                // The close that follows stops this coroutine.
                Btn_CancleContinue();
                break;
            }
            
            yield return mTimeSec;
        }
    }

    public void ReStartTimer()
    {
        if(mContinueTimer == null)
        {
            mContinueTimer = StartCoroutine(ContinueTimer());
        }
    }

    public void Btn_CancleContinue()
    {
        // Opens the result window and then closes this one. The close logs a cancel because
        // mIsContinue is still false.
        UIWindowResult.instance.InitWindow();
        UIWindowResult.instance.Open();

        Close();

    }

    /// <summary>
    /// Logs retry_ok or retry_cancle from mIsContinue when an open window closes. Forced closes log
    /// nothing. The countdown stops at once, not when the close animation ends.
    /// </summary>
    public override void Close(bool tForce = false)
    {
        // Read before the base close sets mIsOpen to false.
        bool tIsOpen = mIsOpen == true;
        base.Close(tForce);
        if (mContinueTimer != null)
        {
            StopCoroutine(mContinueTimer);
            mContinueTimer = null;
        }
        if (!tForce && tIsOpen)
        {
            if (mIsContinue)
            {
                AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_OK, GameManager.mContinueCount);
            }
            else
            {
                AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_Cancle, GameManager.mContinueCount);
            }
        }
    }

    public override void OnAfterClose()
    {
        base.OnAfterClose();
        GameManager.mIsActive_Continue = false;
        if (mContinueTimer != null)
        {
            StopCoroutine(mContinueTimer);
            mContinueTimer = null;
        }
    }

    public void Btn_DoContinue_Coin()
    {
        DebugManager.Log("Using Coin");
        if(GameManager.IsCheckCoin(50 + 50 * GameManager.mContinueCount))
        {
            GameManager.SetChangeUser_Coin(-(50 + 50 * GameManager.mContinueCount));
            mIsContinue = true;
            GameManager.SaveData_Coin();
            UIWindowResult.instance.mResult_UserCoinText.SetText(GameManager.GetUser_Coin().ToString());

            // The count rises only after paying, so the next continue costs 50 more.
            GameManager.mContinueCount++;

            GameManager.mPlayerData.Continue_InitFlight();
            Close();
            SoundManager.BGM_Game();
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_Shop_Open, 0);
            UIWindowCoinShop.instance.Open();
            if (mContinueTimer != null)
            {
                StopCoroutine(mContinueTimer);
                mContinueTimer = null;
            }
        }
    }

    public void Btn_OpenCoinShop()
    {
        AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_Shop_Open, 0);
        UIWindowCoinShop.instance.Open();
        if (mContinueTimer != null)
        {
            StopCoroutine(mContinueTimer);
            mContinueTimer = null;
        }
    }
}
