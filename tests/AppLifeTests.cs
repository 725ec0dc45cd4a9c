/*
 * Each test drives the whole app through the Play host: it starts the app, acts on it with
 * commands such as quit, pause and resume, waits game time, then checks windows, saved values and
 * the lines gathered in Play.Said. A later Play.Start with tIsNewInstall false reloads what the
 * quit before it saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 16: the start of the app, and its pause, resume and quit.</summary>
public class AppLifeTests
{
    [Fact]
    public void StartUpLoadsTheSavedDataTakesTheLocaleSetsTheReminderAndGoesFromTheIntroToTheMenu()
    {
        // The first run only seeds saved data; the quit writes it to the PlayerPrefs file for the
        // restart below.
        Play.Start();
        GameManager.SetChangeUser_Coin(120);
        GameManager.mUser_BestScore = 777;
        Play.Do("quit");

        // With a one-second wait the intro is still up, and two more seconds take it down and open
        // the menu.
        Play.Start("ko_KR.UTF-8", tIsNewInstall: false, tWaitSeconds: 1f);
        Assert.True(UIWindowMain.instance.mUIIntro.activeSelf);
        Assert.False(Play.IsOpen<UIWindowMain>());
        Play.Wait(2f);
        Assert.False(UIWindowMain.instance.mUIIntro.activeSelf);
        Assert.True(Play.IsOpen<UIWindowMain>());

        // 370 is the 250 coins the other tests expect of a fresh start plus the 120 added before
        // the quit.
        Assert.Equal("370", CachedManager.instance.mUserCoin_Text[0].text);
        Assert.Equal(777, GameManager.mUser_BestScore);
        Assert.Equal("게임을 종료\n하시겠습니까?", CachedManager.instance.mUIDialog[0].text);
        // The Korean locale draws the nickname from the first hundred names and gives the shop
        // price its own format.
        string tNickName = UIWindowMain.instance.mInputField.text;
        Assert.Contains(LanguageScript.mNickName.Take(100), tName => tNickName.StartsWith(tName));
        Play.Do("click Btn_PlusGold");
        Assert.Equal("\\1,100", UIWindowCoinShop.instance.mCoinShop_PriceText[0].text);
        Assert.Contains("[notification] #1 at " + DateTime.Now.AddDays(3).ToString("yyyy-MM-dd") + " 18:00 \"s1942.IO\" 즐거운 전투가", Play.Said);
    }

    [Fact]
    public void PauseSavesAndMutesResumeTurnsTheSoundBackAndQuitSavesAndLogsTheExit()
    {
        Play.Start();
        GameManager.mIsMiniMap_On = false;
        Play.Do("pause");
        Assert.False(CachedManager.instance.Camera_AudioListener.enabled);
        Assert.False(FreeCoinTimerManager.instance.mIsRunTimer);
        Play.Do("resume");
        Assert.True(CachedManager.instance.Camera_AudioListener.enabled);

        GameManager.SetChangeUser_Coin(7);
        Play.Do("quit");
        Assert.True(Engine.isQuitting);
        Assert.Contains("[firebase] progress EventName=AppExit", Play.Said);

        // 257 is 250 plus the 7 added before the quit, so quitting saved both the coins and the
        // minimap option.
        Play.Start(tIsNewInstall: false);
        Assert.False(GameManager.mIsMiniMap_On);
        Assert.Equal(257, GameManager.GetUser_Coin());
    }
}
