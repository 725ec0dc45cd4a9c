using UnityEngine;
using Xunit;

public class AppLifeTests
{
    [Fact]
    public void SavedDataSurvivesARestart()
    {
        Play.Start();
        GameManager.SetChangeUser_Coin(120);
        GameManager.mUser_BestScore = 777;
        GameManager.mIsSound_On = false;
        GameManager.mIsControl_Right = true;
        GameManager.SaveData();
        Play.Wait(0.1f);

        Play.Start(tIsNewInstall: false);

        Assert.Equal(370, GameManager.GetUser_Coin());
        Assert.Equal(777, GameManager.mUser_BestScore);
        Assert.False(GameManager.mIsSound_On);
        Assert.True(GameManager.mIsControl_Right);
        Assert.False(CachedManager.instance.Camera_AudioListener.enabled);
    }
}
