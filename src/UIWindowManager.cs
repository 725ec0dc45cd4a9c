using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds every window, open or closed, and gives each its first state on Start: open when
/// mIsOnEnable is set, closed otherwise. It keeps the windows that are open in the order they
/// opened, and the Android back key (Escape) goes to the last of them: a window that allows it
/// closes, any other handles the key in NonCloseBack.
/// </summary>
public class UIWindowManager : Singleton<UIWindowManager>
{
    static Dictionary<System.Type, UIWindow> mWindows = new Dictionary<System.Type, UIWindow>();
    static List<UIWindow> mOpendWindows = new List<UIWindow>();

    public static T GetInstance<T>() where T : UIWindow
    {
        UIWindow tWindow;
        if (!mWindows.TryGetValue(typeof(T), out tWindow) || tWindow == null)
        {
            T[] tFound = Resources.FindObjectsOfTypeAll<T>();
            tWindow = tFound.Length > 0 ? tFound[0] : null;
            mWindows[typeof(T)] = tWindow;
        }
        return (T)tWindow;
    }

    public static void AddOpendWindow(UIWindow tWindow)
    {
        mOpendWindows.Remove(tWindow);
        mOpendWindows.Add(tWindow);
    }

    public static void RemoveOpendWindow(UIWindow tWindow)
    {
        mOpendWindows.Remove(tWindow);
    }

    void Start()
    {
        foreach (UIWindow tWindow in Resources.FindObjectsOfTypeAll<UIWindow>())
        {
            if (tWindow.mIsOnEnable)
            {
                tWindow.Open(true);
            }
            else
            {
                tWindow.Close(true);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && mOpendWindows.Count > 0)
        {
            UIWindow tTopWindow = mOpendWindows[mOpendWindows.Count - 1];
            if (tTopWindow.mIsCanCloseESC)
            {
                tTopWindow.Close();
            }
            else
            {
                tTopWindow.NonCloseBack();
            }
        }
    }
}
