/*
 * Loading window with no behaviour beyond UIWindow, reached through UIWindowManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowLoading : UIWindow
{
    public static UIWindowLoading instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowLoading>();
        }
    }
}
