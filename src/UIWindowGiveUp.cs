/*
 * Give-up prompt during play that sets the give-up flag while it is open. DoGiveUp_Btn deletes the
 * in-game user, closes this window and shows an interstitial ad. It then changes to the main scene
 * with a callback that closes the in-game window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowGiveUp : UIWindow
{
    public static UIWindowGiveUp instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowGiveUp>();
        }
    }

    public override void OnBeforeOpen()
    {
        GameManager.mIsActive_GiveUpPopUp = true;
    }

    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        SoundManager.instance.Effect_MenuWindow_Pop();
    }

    public override void OnAfterClose()
    {
        GameManager.mIsActive_GiveUpPopUp = false;
    }

    public void DoGiveUp_Btn()
    {
        GameManager.instance.DeleteUser_InGame();
        Close();
        AdvertiseManager.instance.Show_InterstitialAd(false);
        GameSceneManager.ChangeScene(GameSceneManager.SceneType.Main, () =>
            UIWindowInGame.instance.Close()
            );
    }
}
