/*
 * These tests check combat rules by starting real matches through the Play host and calling the
 * plane classes directly. StartMatchWith opens the chosen plane type, starts a match and lets two
 * seconds of game time pass. Enemy then picks the first computer plane that is still flying. Every
 * expected number comes from the asserts: HP drops, shield HP, skill levels and coin counts.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules a match rests on: damage, shields, special skills, skill levels, kills and pickups.</summary>
public class CombatRuleTests
{
    static CachedManager Cached => CachedManager.instance;

    static void StartMatchWith(int tType)
    {
        Play.Start();
        // The type is marked open so that a locked type starts the match directly, without the
        // trial prompt that MainMenuTests shows.
        GameManager.mUser_FlightOpen[tType] = true;
        GameManager.mActor_FlightType = tType;
        Play.StartMatch();
        Play.Wait(2f);
    }

    static Flight_AI Enemy => GameManager.mUserList.OfType<Flight_AI>().First(tFlight => !tFlight.mIsDestroy);

    [Fact]
    public void ACriticalHitDoublesTheDamageAndAShieldTakesItUntilItBreaks()
    {
        StartMatchWith(0);
        Flight_AI tEnemy = GameManager.mUserList.OfType<Flight_AI>().First(tFlight => tFlight.mFlightType_Category == 3);
        tEnemy.mIsAntiDamage = false;
        double tHP = tEnemy.mCurrentHP;
        // An mCritical of -1 keeps the hit plain and 100 makes it critical. So 10 damage takes 10
        // and then 20, 30 in all.
        Play.Player.mCritical = -1;
        tEnemy.HitDamage(10, 0, Play.Player);
        Assert.Equal(tHP - 10, tEnemy.mCurrentHP);
        Play.Player.mCritical = 100;
        tEnemy.HitDamage(10, 0, Play.Player);
        Assert.Equal(tHP - 30, tEnemy.mCurrentHP);
        // Passing the enemy's own side number as the second argument leaves its HP unchanged.
        tEnemy.HitDamage(10, tEnemy.mAllyNum, Play.Player);
        Assert.Equal(tHP - 30, tEnemy.mCurrentHP);

        // The shield takes the first 20 and reports the shot spent through the callback, leaving
        // 20 shield HP. The next 20 breaks the shield without reaching HP.
        tEnemy.ActiveShield();
        bool tIsShotSpent = false;
        tEnemy.HitDamage(20, 0, Play.Player, () => tIsShotSpent = true);
        Assert.True(tIsShotSpent);
        Assert.Equal(tHP - 30, tEnemy.mCurrentHP);
        Assert.Equal(20, tEnemy.mCurrentShieldHP);
        tEnemy.HitDamage(20, 0, Play.Player);
        Assert.False(tEnemy.mIsShield);
        Assert.Equal(tHP - 30, tEnemy.mCurrentHP);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EachPlanesSpecialSkillDoesWhatItsTypeSays(int tType)
    {
        StartMatchWith(tType);
        Flight_User tPlayer = Play.Player;
        ScoreObjectControl tNear = Resources.FindObjectsOfTypeAll<ScoreObjectControl>().First();
        // The target is put four units left of and below the player, within reach of the type 5
        // bomb. The player's HP of 10 lets the type 0 heal show as 50.
        tNear.transform.position = tPlayer.transform.position + new Vector3(-4f, -4f, 0f);
        tNear.mCurrentHP = 200;
        tPlayer.mCurrentHP = 10;

        Play.Do("click Btn_Skill");
        Assert.Equal(1, GameManager.mActor_UseSpecialCount);
        Assert.False(Cached.mSkillBtn_Img.enabled);
        switch (tType)
        {
            case 0:
                Assert.Equal(50, tPlayer.mCurrentHP);
                break;
            case 1:
                Assert.Empty(BulletManager.instance.mTotalLaserBulletList);
                // The laser comes out only after a delay: there is none at once and one after 0.6
                // seconds.
                Play.Wait(0.6f);
                Assert.Single(BulletManager.instance.mTotalLaserBulletList);
                break;
            case 2:
                Assert.True(tPlayer.mSubFlight_Skill.mIsActive);
                Assert.True(tPlayer.mSubFlight_Skill.mSubFlight_Trans[0].gameObject.activeSelf);
                break;
            case 3:
                Assert.True(tPlayer.mIsShield);
                // The shield absorbs the 5 damage, so HP stays at 10.
                tPlayer.HitDamage(5, 1, Enemy);
                Assert.Equal(10, tPlayer.mCurrentHP);
                break;
            case 4:
                Assert.True(tPlayer.mIsDash);
                Assert.Equal(StatData.instance.Flight_BaseMoveSpeed * 4f, tPlayer.mMaxMoveSpeed);
                Play.Wait(0.5f);
                Assert.False(tPlayer.mIsDash);
                break;
            case 5:
                Play.Wait(0.1f);
                // The bomb takes 60 of the target's 200 HP within a tenth of a second.
                Assert.Equal(140, tNear.mCurrentHP);
                break;
        }
    }

    [Fact]
    public void SkillLevelsStopAtSevenAndTheCoolTimeSkillShortensTheRunningCoolTime()
    {
        StartMatchWith(0);
        Play.LevelUpPlayer(10);
        Flight_User tPlayer = Play.Player;
        // With nine points and eight clicks the level stops at 7, so seven points are spent and
        // two remain. Missile damage then equals table entry 7.
        tPlayer.mSkill_Point = 9;
        for (int i = 0; i < 8; i++)
        {
            Play.Do("click SkillUp_MissileDamage");
        }
        Assert.Equal(7, tPlayer.mSkillLevel[0]);
        Assert.Equal(2, tPlayer.mSkill_Point);
        Assert.Equal(tPlayer.mStatData.MissileDamage[7], tPlayer.mMissileDamage);

        // The running cool timer is private, so reflection reads it. Upgrading during the cool
        // time lowers it by 2 seconds, checked to three decimals, and sets mSpecialCoolTime to 23.
        FieldInfo tCoolTimer = typeof(FlightObjectControl).GetField("mCurrentSkillCoolTimer", BindingFlags.Instance | BindingFlags.NonPublic);
        Play.Do("click Btn_Skill");
        float tCoolTime = (float)tCoolTimer.GetValue(tPlayer);
        Play.Do("click SkillUp_SkillCoolTime");
        Assert.Equal(tCoolTime - 2f, (float)tCoolTimer.GetValue(tPlayer), 3);
        Assert.Equal(23f, tPlayer.mSpecialCoolTime);
    }

    [Fact]
    public void AKillShowsTheBannerCountsAndSavesAndTheShotDownPlaneComesBack()
    {
        StartMatchWith(0);
        Flight_AI tEnemy = Enemy;
        // The crash damage destroys the enemy in one hit and credits the kill to the player.
        tEnemy.HitCrashDamage(100000, Play.Player);
        Assert.True(tEnemy.mIsDestroy);
        Assert.True(Cached.mKilledAniObject.activeSelf);
        Assert.Equal(tEnemy.mObject_NickName, Cached.mKilledNickName.text);
        Assert.Equal(1, Play.Player.mKillCount);
        Assert.Equal(1, PlayerPrefs.GetInt("User_TotalKill"));
        Assert.Contains("[sound] Effect_Destroy_EnemyFlight", Play.Said);
        Assert.Contains("[play games] achievement unlocked: ACHIEVEMENT_KILL_1", Play.Said);

        // Six seconds later the shot-down plane is back, with its collider on.
        Play.Wait(6f);
        Assert.False(tEnemy.mIsDestroy);
        Assert.True(tEnemy.mCollider.enabled);
    }

    [Fact]
    public void AComputerPlaneKeepsItsSideEveryTimeItComesBack()
    {
        StartMatchWith(0);
        Flight_AI tEnemy = Enemy;
        int tAllyNum = tEnemy.mAllyNum;
        for (int i = 0; i < 10; i++)
        {
            tEnemy.Continue_InitFlight();
            Assert.Equal(tAllyNum, tEnemy.mAllyNum);
        }
    }

    [Fact]
    public void APlaneContinuedAtTheTopLevelScoresOnWithoutLevellingUp()
    {
        StartMatchWith(0);
        // Twice the experience of step 44 is fed at each respawn until level 45 is reached.
        // Scoring more then leaves the level at 45.
        int tTopExp = StatData.instance.LevelUp_EXP[44] * 2;
        Flight_AI tEnemy = Enemy;
        while (tEnemy.mFlight_Level < 45)
        {
            tEnemy.mGetTotalExp = tTopExp;
            tEnemy.Continue_InitFlight();
        }
        tEnemy.GetScore(10, false);
        Assert.Equal(45, tEnemy.mFlight_Level);

        Play.LevelUpPlayer(7);
        Play.Player.mGetTotalExp = tTopExp;
        // The player reaches the same cap by being shot down and continuing for coins.
        Play.ShootDownPlayer();
        Play.Do("click Btn_DoContinue_Coin");
        Play.Player.GetScore(10, false);
        Assert.Equal(45, Play.Player.mFlight_Level);
    }

    [Fact]
    public void AHitShakesTheCameraAndACoinFlownThroughIsTaken()
    {
        StartMatchWith(0);
        Play.Player.HitCrashDamage(5, Enemy);
        Assert.True(CameraShake.instance.isRunning);
        Play.Wait(1f);
        Assert.False(CameraShake.instance.isRunning);

        CoinObjectControl tCoin = Resources.FindObjectsOfTypeAll<CoinObjectControl>().First();
        // A coin placed on the player is taken within 0.1 seconds. 251 is the starting 250 plus
        // one, and the coin's collider turns off.
        tCoin.transform.position = Play.Player.transform.position;
        Play.Wait(0.1f);
        Assert.Equal(251, GameManager.GetUser_Coin());
        Assert.Equal(1, Play.Player.mGetTotalCoin);
        Assert.False(tCoin.mCollider.enabled);
        Assert.Contains("[sound] Effect_Coin_Get", Play.Said);
    }
}
