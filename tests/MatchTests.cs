/*
 * Plays whole matches through the Play helper and checks the game's state after each step. Every
 * test begins with Play.Start, which resets the statics, seeds Random with 1, builds the scene and
 * waits for the main menu. The tests therefore share no state, but they must run one at a time, as
 * the assembly attribute in Play.cs requires. Input goes through Play.Do, time passes only through
 * Play.Wait, and results are read from GameManager statics, CachedManager texts and the windows'
 * open flags.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Jobs 5 to 8: a match, the death, the result and giving up.</summary>
public class MatchTests
{
    /// <summary>
    /// Reads the instance on every access, so it always points into the scene that the latest
    /// Play.Start built.
    /// </summary>
    static CachedManager Cached => CachedManager.instance;

    [Fact]
    public void AMatchSpawnsThePlanesAndThePlayerSteersShootsScoresLevelsAndSpendsTheSkillPoint()
    {
        Play.Start();
        Play.StartMatch();
        // Pushes the stick fully right, and the 2.5 s wait gives the plane time to turn and fire.
        Play.Do("stick 1 0");
        Play.Wait(2.5f);
        // 26 flights: the player's plane plus 25 computer planes.
        Assert.Equal(26, GameManager.mUserList.Count);
        Assert.Equal(25, GameManager.mUserList.Count(tFlight => tFlight is Flight_AI));
        // Direction from the plane's body to its head; an x above 0.9 means the plane now points
        // almost straight along the stick.
        Vector3 tHeading = (Play.Player.mpFlightHeadTrans.position - Play.Player.mpFlightTrans.position).normalized;
        Assert.True(tHeading.x > 0.9f);
        // A bullet with ally number 0 lying more than 2 units ahead of the player shows that the
        // plane fires while it steers.
        Assert.Contains(BulletManager.instance.mTotalBulletList, tBullet => tBullet.mAllyNum == 0 && tBullet.transform.position.x > Play.Player.transform.position.x + 2f);

        ScoreObjectControl tTarget = Resources.FindObjectsOfTypeAll<ScoreObjectControl>().First();
        // Puts the first score object 14 units along the heading with 1 HP, so the next shot that
        // reaches it destroys it within the 1 s wait.
        tTarget.transform.position = Play.Player.transform.position + tHeading * 14f;
        tTarget.mCurrentHP = 1;
        Play.Wait(1f);
        Assert.True(tTarget.mIsDestroy);
        // That one kill is enough for level 2, one skill point and the open skill menu.
        Assert.Equal(2, Play.Player.mFlight_Level);
        Assert.Equal("Lv. 2", Cached.mUserLevel_Text.text);
        Assert.Equal("SKILL POINT : 1", Cached.mUserSkillPoint_Text.text);
        Assert.True(Cached.mSkillUP_Menu.activeSelf);

        int tDamage = Play.Player.mMissileDamage;
        Play.Do("click SkillUp_MissileDamage");
        // Spending the point raises skill slot 0 and the missile damage, and the menu closes.
        Assert.Equal(1, Play.Player.mSkillLevel[0]);
        Assert.True(Play.Player.mMissileDamage > tDamage);
        Assert.False(Cached.mSkillUP_Menu.activeSelf);

        Play.Wait(3f);
        // Three seconds later coins lie on the field, the first ranking row names
        // GameManager.Rank[0], and the camera stays within 3 units of the player.
        Assert.NotEmpty(Resources.FindObjectsOfTypeAll<CoinObjectControl>());
        Assert.Equal(GameManager.Rank[0].mObject_NickName, Cached.mRanking_NickName[0].text);
        Assert.Equal(Play.Player.transform, CameraFollowObject.instance.mTargetTransform);
        Assert.True(Vector2.Distance(CameraFollowObject.instance.transform.position, Play.Player.transform.position) < 3f);
    }

    [Fact]
    public void TheStickReadsThePressedFingerByItsId()
    {
        Play.Start();
        Play.StartMatch();
        JoystickController tJoystick = Cached.mJoystickController;
        // Screen position of the stick's centre seen through the in-game camera; the touch goes
        // 100 pixels straight above it.
        Vector2 tCentre = RectTransformUtility.WorldToScreenPoint(Cached.IngameCamera, tJoystick.transform.position);
        Input.SetTouches(new Touch { fingerId = 1, position = tCentre + new Vector2(0f, 100f) });
        // The pointer event carries no position, so the stick has to find the pressed finger, id
        // 1, among Input's touches to read the upward direction.
        tJoystick.OnPointerDown(new PointerEventData(null));
        Play.Wait(0.5f);
        Assert.True(tJoystick.currentDirection.y > 0.9f);
    }

    [Fact]
    public void DeathShowsTheResultUpToLevelFiveAndOffersAPaidContinueAbove()
    {
        Play.Start();
        Play.StartMatch();
        // A fresh plane is not above level 5, so its death opens the result window and offers no
        // continue.
        Play.ShootDownPlayer();
        Assert.True(Play.IsOpen<UIWindowResult>());
        Assert.False(Play.IsOpen<UIWindowContinueMsg>());
        // Exit plus 2 s brings the menu back before the second match starts.
        Play.Do("click Btn_Exit");
        Play.Wait(2f);

        Play.StartMatch();
        // Level 7 is above the limit, so this death offers a paid continue that costs 50.
        Play.LevelUpPlayer(7);
        int tExp = Play.Player.mGetTotalExp;
        Play.ShootDownPlayer();
        Assert.True(Play.IsOpen<UIWindowContinueMsg>());
        Assert.Equal("50", UIWindowContinueMsg.instance.mContinueCost_Text.text);
        Play.Do("click Btn_DoContinue_Coin");
        // 200 coins are left once the 50 is paid, and the plane is alive again.
        Assert.Equal(200, GameManager.GetUser_Coin());
        Assert.False(Play.Player.mIsDestroy);
        // The continue keeps 70% of the exp with integer division, e.g. 1234 * 70 / 100 = 863.
        Assert.Equal(tExp * 70 / 100, Play.Player.mGetTotalExp);
        Assert.Contains("[analytics] retry retry_ok=1", Play.Said);
        Play.Wait(1f);
        // One second later both popups are closed, the in-game window is back and the collider is
        // on again.
        Assert.False(Play.IsOpen<UIWindowContinueMsg>());
        Assert.False(Play.IsOpen<UIWindowResult>());
        Assert.True(Play.IsOpen<UIWindowInGame>());
        Assert.True(Play.Player.mCollider.enabled);
    }

    /// <summary>
    /// One kill, level 3 and a death on a new install: the result shows the score (the total exp),
    /// the 1 kill and the level, both marks count as new records and are saved to PlayerPrefs, and
    /// the score is reported.
    /// </summary>
    [Fact]
    public void TheResultShowsTheRoundSavesTheRecordsPaysTheAdBonusAndGoesBackToTheMenu()
    {
        Play.Start();
        Play.StartMatch();
        Play.Wait(2f);
        Flight_AI tEnemy = GameManager.mUserList.OfType<Flight_AI>().First();
        tEnemy.HitCrashDamage(100000, Play.Player);
        Play.LevelUpPlayer(3);
        int tScore = Play.Player.mGetTotalExp;
        Play.ShootDownPlayer();

        Assert.Equal(tScore.ToString(), Cached.mResult_Score_Text.text);
        Assert.Equal("1", Cached.mResult_Kill_Text.text);
        Assert.Equal(Play.Player.mFlight_Level.ToString(), Cached.mResult_Level_Text.text);
        Assert.True(UIWindowResult.instance.mUser_BestScore_Img.enabled);
        Assert.True(UIWindowResult.instance.mUser_BestKill_Img.enabled);
        Assert.Equal(tScore, PlayerPrefs.GetInt("User_BestScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("User_BestKill"));
        Assert.Contains("[play games] score " + tScore + " reported to CgkIv-iw27IEEAIQIQ", Play.Said);

        // The ad bonus brings the coins to 300, shows the bonus image and hides its own button.
        Play.Do("click Btn_CoinBonusAd");
        Assert.Equal(300, GameManager.GetUser_Coin());
        Assert.True(UIWindowResult.instance.mUser_Bonus_Img.enabled);
        Assert.False(UIWindowResult.instance.mCoinAd_Btn.activeSelf);

        // Exit returns to the menu and clears GameManager.mPlayerData.
        Play.Do("click Btn_Exit");
        Play.Wait(2f);
        Assert.True(Play.IsOpen<UIWindowMain>());
        Assert.False(Play.IsOpen<UIWindowInGame>());
        Assert.Null(GameManager.mPlayerData);
    }

    [Fact]
    public void TheBackKeyInAMatchAsksToGiveUpAndGivingUpLeavesForTheMenu()
    {
        Play.Start();
        Play.StartMatch();
        // The back key opens the give-up popup and sets its flag, and Cancel clears the flag
        // within 0.5 s.
        Play.Do("back");
        Assert.True(Play.IsOpen<UIWindowGiveUp>());
        Assert.True(GameManager.mIsActive_GiveUpPopUp);
        Play.Do("click Btn_Cancel");
        Play.Wait(0.5f);
        Assert.False(GameManager.mIsActive_GiveUpPopUp);

        Play.Do("back");
        // Giving up returns to the menu and leaves 25 flights, one fewer than the 26 in a match.
        Play.Do("click DoGiveUp_Btn");
        Play.Wait(2f);
        Assert.True(Play.IsOpen<UIWindowMain>());
        Assert.False(Play.IsOpen<UIWindowInGame>());
        Assert.Equal(25, GameManager.mUserList.Count);
    }
}
