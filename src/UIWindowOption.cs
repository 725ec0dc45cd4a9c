/*
 * Options popup that mirrors GameManager flags for sound, control side, minimap and sign-in as
 * check images. Each button flips a flag and its image together. Opening syncs the images and
 * shows a half-screen ad, and a non-forced close hides the ad. The flags are saved only in
 * OnAfterClose, so toggles persist once the window has closed. Sign-in and sign-out change the
 * flag only through GoogleManager callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class UIWindowOption : UIWindow
{
    public Image mSound_CheckImg;

    public Image mControl_RightCheckImg;
    public Image mControl_LeftCheckImg;

    public Image mMiniMap_CheckImg;

    public Image mGoogleLogin_Img;

    public static UIWindowOption instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowOption>();
        }
    }

    /// <summary>
    /// Syncs each check image from the current flags, so the popup reflects changes made elsewhere.
    /// </summary>
    public override void OnBeforeOpen()
    {
        mSound_CheckImg.enabled = GameManager.mIsSound_On;

        if (GameManager.mIsControl_Right == false)
        {
            mControl_RightCheckImg.enabled = false;
            mControl_LeftCheckImg.enabled = true;
        }
        else
        {
            mControl_RightCheckImg.enabled = true;
            mControl_LeftCheckImg.enabled = false;
        }

        mMiniMap_CheckImg.enabled = GameManager.mIsMiniMap_On;

        // The sign-in image is visible while the player is signed out.
        if (GameManager.mIsGoogleLogin == false)
        {
            mGoogleLogin_Img.enabled = true;
        }
        else
        {
            mGoogleLogin_Img.enabled = false;
        }

        Singleton<AdvertiseManager>.instance.Show_HalfAd();
    }

    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        Singleton<SoundManager>.instance.Effect_MenuWindow_Pop();
        return;
    }

    /// <summary>
    /// A forced close leaves the half-screen ad as it is.
    /// </summary>
    public override void Close(bool tForce = false)
    {
        base.Close(tForce);
        if(tForce == false)
        {
            Singleton<AdvertiseManager>.instance.Close_HalfAd();
        }
        
    }

    /// <summary>
    /// Saving after the close means a single write covers every toggle made while the window was
    /// open.
    /// </summary>
    public override void OnAfterClose()
    {
        base.OnAfterClose();
        GameManager.SaveData_Option();
        return;
    }

    /// <summary>
    /// Also switches the camera's AudioListener, so all audio is muted or restored at once.
    /// </summary>
    public void Btn_Sound()
    {
        if (GameManager.mIsSound_On == true)
        {
            mSound_CheckImg.enabled = false;
            GameManager.mIsSound_On = false;
            Singleton<CachedManager>.instance.Camera_AudioListener.enabled = false;
        }
        else
        {
            mSound_CheckImg.enabled = true;
            GameManager.mIsSound_On = true;
            Singleton<CachedManager>.instance.Camera_AudioListener.enabled = true;
        }
    }

    /// <summary>
    /// The left and right check images always stay opposite; the main window reads this flag when a
    /// game starts.
    /// </summary>
    public void Btn_Control()
    {
        if (GameManager.mIsControl_Right == true)
        {
            mControl_RightCheckImg.enabled = false;
            mControl_LeftCheckImg.enabled = true;
            GameManager.mIsControl_Right = false;
        }
        else
        {
            mControl_RightCheckImg.enabled = true;
            mControl_LeftCheckImg.enabled = false;
            GameManager.mIsControl_Right = true;
        }
    }

    /// <summary>
    /// The main window applies this flag to the cached minimap when a game starts.
    /// </summary>
    public void Btn_MiniMap()
    {
        if (GameManager.mIsMiniMap_On == true)
        {
            mMiniMap_CheckImg.enabled = false;
            GameManager.mIsMiniMap_On = false;
        }
        else
        {
            mMiniMap_CheckImg.enabled = true;
            GameManager.mIsMiniMap_On = true;
        }
    }

    /// <summary>
    /// The image and flag change only inside the callbacks: the first one passed to
    /// Option_GoogleLogin marks the player signed in, the second marks them signed out. Logout
    /// additionally shows a toast in the player's language.
    /// </summary>
    public void Btn_GoogleLogin()
    {
        if (GameManager.mIsGoogleLogin == false)
        {
            Singleton<GoogleManager>.instance.Option_GoogleLogin(()=> {
                mGoogleLogin_Img.enabled = false;
                GameManager.mIsGoogleLogin = true;
            }, ()=> {
                mGoogleLogin_Img.enabled = true;
                GameManager.mIsGoogleLogin = false;
            });
        }
        else
        {
            Singleton<GoogleManager>.instance.Option_GoogleLogout(()=> {
                mGoogleLogin_Img.enabled = true;
                GameManager.mIsGoogleLogin = false;
                if(GameManager.mIsKorean == true)
                {
                    Singleton<GameManager>.instance.ToastMessage("- 로그아웃 -");
                }
                else
                {
                    Singleton<GameManager>.instance.ToastMessage("- Logout -");
                }
            });
        }
    }

}
