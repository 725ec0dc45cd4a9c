/*
 * These tests drive the main menu through Play.Do commands. click names a button, with a window
 * prefix such as Option/Btn_Close where one is given. type fills a field, and back, pause, resume
 * and quit stand for device events. Each test starts fresh and checks window state, saved values
 * and the lines in Play.Said. Purchases are declined until a test sets
 * UnityPurchasing.PaymentDecision to accept them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Jobs 2 to 4 and 9 to 15: what the main menu and its windows do.</summary>
public class MainMenuTests
{
    static CachedManager Cached => CachedManager.instance;
    static UIWindowMain Main => UIWindowMain.instance;

    [Fact]
    public void PlaneSelectionWrapsAroundAndShowsEachPlanesProfileAndUnlockCondition()
    {
        Play.Start();
        Assert.False(Cached.mMainLockFlight.activeSelf);

        // Going left from type 0 wraps round to type 5, the paid Mosquito. Its bomb skill shows
        // only the last bullet slot.
        Play.Do("click Btn_LeftChange");
        Assert.Equal(5, GameManager.mActor_FlightType);
        Assert.Equal("Mosquito_0", Cached.mMainFlight_Image.sprite.name);
        Assert.Equal("BOMB", Cached.mMainSkillName_Text.text);
        Assert.Equal(new[] { false, false, false, false, false, true }, Cached.mMainFlight_Bullet.Select(tBullet => tBullet.activeSelf));
        Assert.True(Cached.mMainLockFlight.activeSelf);
        Assert.True(Main.mLockImg_1[2].activeSelf);
        // Lock image 2 with a price marks a paid plane, image 0 a score goal shown as reached over
        // needed, and image 1 a coin price.
        Assert.Equal("$ 1.49", Main.mLockImg_1_Price[2].text);

        // Two steps right go 5, 0, 1, so the wrap also works in this direction.
        Play.Do("click Btn_RightChage");
        Play.Do("click Btn_RightChage");
        Assert.Equal(1, GameManager.mMainFlightType);
        Assert.True(Main.mLockImg_1[0].activeSelf);
        Assert.Equal("0/5000", Main.mLockImg_1_Price[0].text);
        Assert.True(Main.mLockScore_Lang[1].activeSelf);

        Play.Do("click Btn_RightChage");
        Assert.True(Main.mLockImg_1[1].activeSelf);
        // Types 2 and 3 cost 1000 and 2000 coins.
        Assert.Equal("1000", Main.mLockImg_1_Price[1].text);
        Play.Do("click Btn_RightChage");
        Assert.Equal("2000", Main.mLockImg_1_Price[1].text);
    }

    [Fact]
    public void TheNicknameIsRolledFromTheLanguagesHalfOrTypedAndATooShortOneIsReplaced()
    {
        Play.Start();
        // With the default locale the dice draws from the names after the first hundred.
        Play.Do("click Btn_NickNameDice");
        string tRolled = Main.mInputField.text;
        Assert.Contains(LanguageScript.mNickName.Skip(100), tName => tRolled.StartsWith(tName));
        Assert.Equal(tRolled, GameManager.mUser_NickName);

        Play.Do("type NickName Ace");
        Assert.Equal("Ace", GameManager.mUser_NickName);
        Assert.Contains("[analytics] menu nick_write=0", Play.Said);

        // A one-letter name is too short, so the player flies as <UnNamed>.
        Play.Do("type NickName A");
        Play.StartMatch();
        Assert.Equal("<UnNamed>", Play.Player.mObject_NickName);
    }

    [Fact]
    public void PlanesUnlockByTotalScoreByCoinsWithTheShopWhenShortOrByAPaidPurchase()
    {
        Play.Start();
        Play.Do("click Btn_RightChage");
        Play.Do("click Btn_FlightOpen");
        Assert.False(GameManager.mUser_FlightOpen[1]);
        // A total score of 5000 meets the goal for type 1, and that plane then shows no trial-ad
        // icon.
        GameManager.mUser_TotalScore = 5000;
        Play.Do("click Btn_FlightOpen");
        Assert.True(GameManager.mUser_FlightOpen[1]);
        Assert.False(Cached.mMainTrialAd_Icon.activeSelf);

        Play.Do("click Btn_RightChage");
        // With only 250 coins, type 2 opens the coin shop instead of unlocking. After 1000 more
        // coins the unlock leaves 250, so it cost 1000.
        Play.Do("click Btn_FlightOpen");
        Assert.False(GameManager.mUser_FlightOpen[2]);
        Assert.True(Play.IsOpen<UIWindowCoinShop>());
        Play.Do("click CoinShop/Btn_Close");
        GameManager.SetChangeUser_Coin(1000);
        Play.Do("click Btn_FlightOpen");
        Assert.True(GameManager.mUser_FlightOpen[2]);
        Assert.Equal(250, GameManager.GetUser_Coin());

        // Two more steps reach type 4, a paid plane. Its purchase is declined until
        // PaymentDecision accepts every product.
        Play.Do("click Btn_RightChage");
        Play.Do("click Btn_RightChage");
        Play.Do("click Btn_FlightOpen");
        Assert.False(GameManager.mUser_FlightOpen[4]);
        Assert.Contains("[store] shinden: payment declined", Play.Said);
        UnityPurchasing.PaymentDecision = tProduct => true;
        Play.Do("click Btn_FlightOpen");
        Assert.True(GameManager.mUser_FlightOpen[4]);
        Assert.Contains("[analytics] menu get_plane=4", Play.Said);
    }

    [Fact]
    public void ALockedPlaneIsFlownOnTrialAfterTheRewardAd()
    {
        Play.Start();
        // Starting with locked type 1 asks for the ad. Once the ad has played, the match runs with
        // that plane while it stays locked.
        Play.Do("click Btn_RightChage");
        Play.Do("click Btn_GameStart");
        Assert.True(Play.IsOpen<UIWindowTrialQuestion>());
        Assert.Equal("Watch the ad and play the\nselected fighter?", Cached.mUIDialog[3].text);
        Play.Do("click Btn_WatchAd");
        Play.Wait(2f);
        Assert.True(Play.IsOpen<UIWindowInGame>());
        Assert.Equal(1, Play.Player.mFlightType_Category);
        Assert.False(GameManager.mUser_FlightOpen[1]);
        Assert.Contains("[analytics] menu ad_start=1", Play.Said);
    }

    [Fact]
    public void TheFreeCoinPaysAHundredAfterTheAdAndItsCooldownLastsAcrossARestart()
    {
        Play.Start();
        Play.Do("click Btn_FreeCoin");
        Play.Do("click Btn_PlayRewardAD");
        Assert.True(UIWindowFreeCoin.instance.mFreeCoinWindow[1].activeSelf);
        // The ad pays 100 coins, for 350 in all. A second later the button is hidden and the timer
        // shows just under five minutes.
        Play.Do("click Btn_GetCoin");
        Assert.Equal(350, GameManager.GetUser_Coin());
        Play.Wait(1f);
        Assert.False(Cached.mMainFreeCoin_Btn.activeSelf);
        Assert.StartsWith("04:5", FreeCoinTimerManager.instance.mFreeCoinTimer_Txt.text);
        Play.Do("quit");

        // The cooldown is saved, so after the restart the button stays hidden and the timer still
        // counts minutes.
        Play.Start(tIsNewInstall: false);
        Assert.False(Cached.mMainFreeCoin_Btn.activeSelf);
        Assert.StartsWith("04:", FreeCoinTimerManager.instance.mFreeCoinTimer_Txt.text);
    }

    [Fact]
    public void TheCoinShopShowsThePricesAndADeclinedPurchaseChangesNothing()
    {
        Play.Start();
        Play.Do("click Btn_PlusGold");
        Assert.Equal(new[] { "$0.99", "$1.99", "$2.49", "$4.49", "$8.99", "$12.99" }, UIWindowCoinShop.instance.mCoinShop_PriceText.Select(tPrice => tPrice.text));
        // The button for 11250 buys the product logged as coin_7500. Declining it leaves both the
        // coins and the shown balance at 250.
        Play.Do("click Btn_PurchaseCoin_11250");
        Assert.Equal(250, GameManager.GetUser_Coin());
        Assert.Contains("Purchase failed: coin_7500, PaymentDeclined", Play.Said);
        Assert.Equal("250", UIWindowCoinShop.instance.mCoinShop_UserCoinText.text);

        UnityPurchasing.PaymentDecision = tProduct => true;
        // Once payment is accepted, each of the six buttons adds the coins it names.
        foreach (string tButton in new[] { "500", "1100", "1725", "3000", "6500", "11250" })
        {
            Play.Do("click Btn_PurchaseCoin_" + tButton);
        }
        Assert.Equal(250 + 500 + 1100 + 1725 + 3000 + 6500 + 11250, GameManager.GetUser_Coin());
        Assert.Contains("[analytics] menu buy=11250", Play.Said);
    }

    [Fact]
    public void OptionsToggleSoundControlsMiniMapAndSignInAreSavedOnCloseAndShowTheHalfAd()
    {
        Play.Start();
        // Opening the options shows the half-screen ad, and closing them hides it. Sound, controls
        // and minimap each toggle once.
        Play.Do("click Btn_Option");
        Assert.Contains("HalfScreen_AD_Open", Play.Said);
        Play.Do("click Btn_Sound");
        Play.Do("click Btn_Control");
        Play.Do("click Btn_MiniMap");
        // Sign-in starts on, so one click signs out with a toast and the next signs in again.
        Play.Do("click Btn_GoogleLogin");
        Assert.False(GameManager.mIsGoogleLogin);
        Assert.Contains("[toast] - Logout -", Play.Said);
        Assert.True(UIWindowOption.instance.mGoogleLogin_Img.enabled);
        Play.Do("click Btn_GoogleLogin");
        Assert.True(GameManager.mIsGoogleLogin);
        Play.Do("click Option/Btn_Close");
        Assert.Contains("HalfScreen_AD_Close", Play.Said);
        // The options are saved half a second after the window closes.
        Play.Wait(0.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("Option_Sound"));

        // With sound off, starting a match adds no sound lines. The swapped controls put the
        // joystick on the right and the skill button on the left, and the minimap stays hidden.
        int tSounds = Play.Said.Split('\n').Count(tLine => tLine.StartsWith("[sound]"));
        Play.StartMatch();
        Assert.Equal(tSounds, Play.Said.Split('\n').Count(tLine => tLine.StartsWith("[sound]")));
        Assert.Equal(Main.mJoystick_RightTransPos.position, Main.mJoystick_Transform.position);
        Assert.Equal(Main.mSkill_LeftTransPos.position, Main.mSkill_Transform.position);
        Assert.False(Cached.mpMiniMap.activeSelf);
    }

    [Fact]
    public void TheBackKeyOpensTheExitDialogWhichCancelsOpensMoreGamesOrSavesAndQuits()
    {
        Play.Start();
        // back opens the exit window. Pressed again while it is open, it closes the window as a
        // cancel without quitting.
        Play.Do("back");
        Assert.True(Play.IsOpen<UIWindowExit>());
        Play.Do("click Exit/Btn_MoreGame");
        Assert.Contains("[url] https://play.google.com/store/apps/dev?id=0000000000000000000", Play.Said);
        Play.Do("back");
        Assert.False(Play.IsOpen<UIWindowExit>());
        Assert.Contains("[analytics] exit cancle=0", Play.Said);
        Assert.False(Engine.isQuitting);

        Play.Do("back");
        // Sound is turned off just before exiting, so the saved 0 shows that the exit writes the
        // options.
        GameManager.mIsSound_On = false;
        Play.Do("click Btn_GameExit");
        Assert.True(Engine.isQuitting);
        Assert.Equal(0, PlayerPrefs.GetInt("Option_Sound"));
    }

    [Fact]
    public void TheReviewWindowOpensTheStorePageSavesTheFlagAndThanksOnReturn()
    {
        Play.Start();
        Play.Do("click Btn_Review");
        Assert.Equal(LanguageScript.mDialog[1], UIWindowReview.instance.mReviewText_0.text);
        // Going to the store saves the review flag. On resume after a pause the thanks window
        // shows, and its close hides the review window half a second later.
        Play.Do("click Btn_GoToReview");
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", Play.Said);
        Assert.Equal(1, PlayerPrefs.GetInt("User_Review"));
        Play.Do("pause");
        Play.Do("resume");
        Assert.True(UIWindowReview.instance.mReview_Window_1.activeSelf);
        Play.Do("click Thanks/Btn_Close");
        Play.Wait(0.5f);
        Assert.False(UIWindowReview.instance.gameObject.activeSelf);

        // After a review the window opens on its first page again, and Btn_Cancel closes it.
        Play.Do("click Btn_Review");
        Assert.True(UIWindowReview.instance.mReview_Window_0.activeSelf);
        Play.Do("click Btn_Cancel");
        Assert.Contains("[analytics] review cancle=0", Play.Said);
        Assert.False(Play.IsOpen<UIWindowReview>());
    }

    [Fact]
    public void HelpShareMoreGamesAchievementsAndLeaderboardAskForSignInWhenSignedOut()
    {
        // Signed in by default, achievements and the leaderboard log their empty results.
        Play.Start();
        Play.Do("click Btn_Help");
        Assert.True(Play.IsOpen<UIWindowHelp>());
        Play.Do("click Help/Btn_Close");
        Play.Do("click Btn_Share");
        Assert.Contains("[share] https://play.google.com/store/apps/details?id=", Play.Said);
        Play.Do("click Btn_MoreGame");
        Assert.Contains("[url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Play.Said);
        Play.Do("click Btn_Achieve");
        Assert.Contains("[play games] achievements: none", Play.Said);
        Play.Do("click Btn_LeaderBoard");
        Assert.Contains("[play games] leaderboard CgkIv-iw27IEEAIQIQ: LocalPlayer no score", Play.Said);

        // One click in the options signs out. The leaderboard then signs in again, which is the
        // last line logged.
        Play.Do("click Btn_Option");
        Play.Do("click Btn_GoogleLogin");
        Play.Do("click Option/Btn_Close");
        Play.Do("click Btn_LeaderBoard");
        Assert.True(GameManager.mIsGoogleLogin);
        Assert.EndsWith("[play games] signed in as LocalPlayer", Play.Said.TrimEnd());
    }
}
