using UnityEngine;

/// <summary>
/// Switches between the main menu and the match in one scene. The screen is covered by
/// CachedManager.AllCoveredFadeUI, with the loading window open, while the windows change; it is
/// uncovered afterwards and the end action runs.
/// </summary>
public class GameSceneManager : Singleton<GameSceneManager>
{
    public enum SceneType
    {
        Main,
        InGame
    }

    /// <summary>
    /// Everything spawned for the match is placed under this object.
    /// </summary>
    public GameObject mInGameSceneObject;

    const float mFadeSpeed = 3.0f;

    static bool mIsStartGame = false;

    public static void ChangeScene(SceneType tSceneType, System.Action tEndAction = null)
    {
        FadeUI tFadeUI = Singleton<CachedManager>.instance.AllCoveredFadeUI;
        UIWindowLoading.instance.Open();
        tFadeUI.FadeIn(() =>
        {
            SetScene(tSceneType);
            UIWindowLoading.instance.Close();
            tFadeUI.FadeOut(tEndAction, mFadeSpeed);
        }, mFadeSpeed);
    }

    /// <summary>
    /// The first time the main menu opens, the computer planes' battle starts behind it.
    /// </summary>
    static void SetScene(SceneType tSceneType)
    {
        UIWindowMain.instance.mUIIntro.SetActive(false);
        switch (tSceneType)
        {
            case SceneType.Main:
                UIWindowMain.instance.Open();
                SoundManager.StopBGMSound();
                if (!mIsStartGame)
                {
                    mIsStartGame = true;
                    GameManager.StartGame();
                }
                break;

            case SceneType.InGame:
                UIWindowMain.instance.Close();
                UIWindowInGame.instance.Open();
                GameManager.instance.InitInGame();
                SoundManager.BGM_Game();
                break;
        }
    }
}
