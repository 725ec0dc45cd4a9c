/*
 * Help window that only adds the menu pop sound once opening finishes.
 */
using UnityEngine;

public class UIWindowHelp : UIWindow
{
    public static UIWindowHelp instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowHelp>();
        }
    }

    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        SoundManager.instance.Effect_MenuWindow_Pop();
    }
}
