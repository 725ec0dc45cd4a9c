/*
 * Every call goes through PlayGamesPlatform.Instance. The two sign-in methods differ in where the
 * result goes: GoogleLogin records success in GameManager and checks achievements, while
 * Option_GoogleLogin hands the result to the caller's callbacks.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games: sign-in, achievements and the leaderboard.
/// </summary>
public class GoogleManager : Singleton<GoogleManager>
{
    /// <summary>
    /// On success the achievements already earned are unlocked on the account.
    /// </summary>
    public void GoogleLogin()
    {
        PlayGamesPlatform.Instance.Authenticate((bool tIsSuccess) =>
        {
            if (tIsSuccess)
            {
                GameManager.mIsGoogleLogin = true;
                GameManager.LoginAcheiveCheck();
            }
        });
    }

    public void Option_GoogleLogin(System.Action tSuccessAction, System.Action tFailAction)
    {
        PlayGamesPlatform.Instance.Authenticate((bool tIsSuccess) =>
        {
            if (tIsSuccess)
            {
                tSuccessAction();
            }
            else
            {
                tFailAction();
            }
        });
    }

    public void Option_GoogleLogout(System.Action tEndAction)
    {
        PlayGamesPlatform.Instance.SignOut();
        // The end action runs straight after SignOut, with no result to wait for.
        tEndAction();
    }

    public void Active_Achievements(string tAchievementID)
    {
        // Progress 100.0 unlocks the achievement at once; the null callback ignores the result.
        PlayGamesPlatform.Instance.ReportProgress(tAchievementID, 100.0, null);
    }

    public void Show_Achievements()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public void Show_Leaderboard_ID(string tLeaderboardID)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(tLeaderboardID);
    }

    public void Input_LeaderboardData(string tLeaderboardID, int tScore)
    {
        // The score is sent with no callback, so a failed report goes unnoticed here.
        PlayGamesPlatform.Instance.ReportScore(tScore, tLeaderboardID, null);
    }
}
