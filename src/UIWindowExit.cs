/*
 * Exit confirmation window. Opening shows a half ad, and a non-forced close hides it and logs a
 * cancel. Btn_GameExit logs the exit, saves game data and quits. Btn_MoreGame opens a store page
 * and logs that choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowExit : UIWindow
{
    public static UIWindowExit instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowExit>();
        }
    }

    public override void OnBeforeOpen()
    {
        base.OnBeforeOpen();
        AdvertiseManager.instance.Show_HalfAd();
    }

    public override void Close(bool tForce = false)
    {
        base.Close(tForce);
        if (!tForce)
        {
            AdvertiseManager.instance.Close_HalfAd();
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Exit, AnalyticsCode.Exit_Cancle, 0);
        }
    }

    public void Btn_GameExit()
    {
        AnalyticsManager.instance.CustomEvent(AnalyticsCode.Exit, AnalyticsCode.Exit_OK, 0);
        // Saves before Application.Quit so the data is written before the app ends.
        GameManager.SaveData();
        Application.Quit();
    }

    public void Btn_MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        AnalyticsManager.instance.CustomEvent(AnalyticsCode.Exit, AnalyticsCode.Exit_MoreGame, 0);
    }

    public void Btn_WindowClose()
    {
        Close();
    }

}
