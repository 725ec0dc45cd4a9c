/*
 * Checks the rules behind the menu and popup windows, each fact from a fresh Play.Start. The rules
 * are the rising continue price and its countdown, record detection, the free coin, ranking order
 * and score format, reward ad retries, and a window's open and closing states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the windows rest on: the continue offer, records, free coin, ranking, ads and window states.</summary>
public class MenuRuleTests
{
    static CachedManager Cached => CachedManager.instance;

    /// <summary>
    /// Three deaths at level 12 cost 50, 100 and 150. The first two are paid, the second one 6.5 s
    /// into its offer, which is still inside the countdown.
    /// </summary>
    [Fact]
    public void TheContinueCostsFiftyMoreEachTimeRunsOutInAboutSevenSecondsAndWaitsForTheShop()
    {
        Play.Start();
        // Brings the coins to 1250 before the first continue, enough to pay all three offers: 1250
        // - 50 - 100 = 1100 is left when the third offer appears.
        GameManager.SetChangeUser_Coin(1000);
        Play.StartMatch();
        Play.LevelUpPlayer(12);
        foreach ((string tCost, float tWait) in new[] { ("50", 0f), ("100", 6.5f) })
        {
            Play.ShootDownPlayer();
            Assert.Equal(tCost, UIWindowContinueMsg.instance.mContinueCost_Text.text);
            Play.Wait(tWait);
            Play.Do("click Btn_DoContinue_Coin");
            Play.Wait(0.5f);
            Assert.False(Play.IsOpen<UIWindowResult>());
            // Levels the plane back to 12 after each continue so that the next death offers a
            // continue again.
            Play.LevelUpPlayer(12);
        }
        Play.ShootDownPlayer();
        Assert.Equal("150", UIWindowContinueMsg.instance.mContinueCost_Text.text);
        Assert.Equal(1250 - 150, GameManager.GetUser_Coin());

        // While the coin shop is open the countdown stands still, so the offer is still there
        // after 10 s.
        Play.Do("click ContinueMsg/Btn_OpenCoinShop");
        Play.Wait(10f);
        Assert.True(Play.IsOpen<UIWindowContinueMsg>());
        Play.Do("click CoinShop/Btn_Close");
        // Once the shop closes, the countdown goes on: the offer is still open after 4 s and gone
        // after 7 s, the result is shown and the cancel is logged.
        Play.Wait(4f);
        Assert.True(Play.IsOpen<UIWindowContinueMsg>());
        Play.Wait(3f);
        Assert.False(Play.IsOpen<UIWindowContinueMsg>());
        Assert.True(Play.IsOpen<UIWindowResult>());
        Assert.Contains("[analytics] retry retry_cancle=2", Play.Said);
    }

    /// <summary>
    /// A score equal to the best is no record, so there is no record image and no report, and a
    /// total of 50 kills brings up the review window.
    /// </summary>
    [Fact]
    public void ATiedBestScoreIsNoRecordAndFiftyKillsBringTheReviewPrompt()
    {
        Play.Start();
        Play.StartMatch();
        Play.LevelUpPlayer(2);
        GameManager.mUser_BestScore = Play.Player.mGetTotalExp;
        GameManager.mUser_TotalKill = 50;
        Play.ShootDownPlayer();
        Assert.False(UIWindowResult.instance.mUser_BestScore_Img.enabled);
        Assert.DoesNotContain("reported to", Play.Said);
        Assert.True(Play.IsOpen<UIWindowReview>());
    }

    [Fact]
    public void TheFreeCoinWithoutTheAdPaysFiftyAndShowsAnInterstitial()
    {
        Play.Start();
        // Taking the free coin without the ad pays 50 coins (300 in all here), shows an
        // interstitial, sets mIsReadyFreeCoin to 0 and plays the coin effect.
        Play.Do("click Btn_FreeCoin");
        Play.Do("click Btn_GetCoin");
        Assert.Equal(300, GameManager.GetUser_Coin());
        Assert.Contains("FullScreen_AD_Open", Play.Said);
        Assert.Equal(0, GameManager.mIsReadyFreeCoin);
        Assert.True(UIWindowMain.instance.mCoinGetEffect.activeSelf);
    }

    [Fact]
    public void TheRankingListsTheHighestExpFirstAndScoresOverAThousandInThousands()
    {
        Play.Start();
        Play.StartMatch();
        Flight_AI tLeader = GameManager.mUserList.OfType<Flight_AI>().Last();
        // Gives the last computer plane 1500 points. After a 2 s refresh it leads the ranking,
        // shown as 1.5K, while 1000 stays "1000", so only scores above a thousand are shortened.
        tLeader.GetScore(1500, false);
        Play.Wait(2f);
        Assert.Equal(tLeader.mObject_NickName, Cached.mRanking_NickName[0].text);
        Assert.Equal("1.5K", Cached.mRanking_Score[0].text);
        Assert.Equal("1000", GameManager.instance.ScoreToString(1000));
        // The player sits in the fifth row, and the leader gets the first rank icon.
        Assert.Equal(Play.Player.mObject_NickName, Cached.mRanking_NickName[4].text);
        Assert.Equal(Cached.mFlight_RankIcon[0], tLeader.mFlight_Profile_Icon.sprite);
    }

    [Fact]
    public void AMissedRewardAdIsRequestedAgainAndTheFifthMissInARowToasts()
    {
        Play.Start();
        // The first call leaves mCount at 0; the four calls after it print no toast, and the sixth
        // call prints it.
        AdvertiseManager.instance.Show_RewardAd(0);
        Assert.Equal(0, AdvertiseManager.instance.mCount);
        for (int i = 0; i < 4; i++)
        {
            AdvertiseManager.instance.Show_RewardAd(0);
        }
        Assert.DoesNotContain("[toast]", Play.Said);
        AdvertiseManager.instance.Show_RewardAd(0);
        Assert.Contains("[toast] No have any remaining Ads.", Play.Said);
    }

    [Fact]
    public void AWindowOpensOnceClosesAfterItsAnimationAndCanReopenWhileClosing()
    {
        Play.Start();
        UIWindowHelp tHelp = UIWindowHelp.instance;
        Assert.False(tHelp.mIsOpen);
        Assert.False(tHelp.gameObject.activeSelf);
        tHelp.Open();
        // A second Open on an open window plays no second pop sound.
        tHelp.Open();
        Assert.Single(Play.Said.Split('\n'), tLine => tLine == "[sound] Effect_MenuWindow_Pop");
        // Close clears mIsOpen at once but keeps the object active until its animation ends within
        // 0.5 s.
        tHelp.Close();
        Assert.False(tHelp.mIsOpen);
        Assert.True(tHelp.gameObject.activeSelf);
        Play.Wait(0.5f);
        Assert.False(tHelp.gameObject.activeSelf);

        // Reopening during the closing animation keeps the window active, and the back key then
        // closes it.
        tHelp.Open();
        tHelp.Close();
        tHelp.Open();
        Play.Wait(0.5f);
        Assert.True(tHelp.gameObject.activeSelf);
        Play.Do("back");
        Assert.False(tHelp.mIsOpen);
    }
}
