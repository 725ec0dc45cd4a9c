/*
 * Checks the reusable UI and flight parts on their own. These are the Parts.Run demo (through its
 * printed lines), a recycling scroll built in code, the button sound on press, the fade panel, the
 * HP gauge and its trail, and FlightObject's damage rules. Play.Reload gives a fresh process state
 * without the game scene, while the other facts build it with Play.Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 17: the reusable parts.</summary>
public class PartsTests
{
    [Fact]
    public void ThePartsRunScrollsRecycledSlotsAndMovesPlayersAndKnobsByTheJoysticks()
    {
        Play.Reload();
        Parts.Run();
        // Entries are 200 high and entry n sits at y = -200n, so 12 entries make 2400. After a
        // scroll of 450 the slots carry entries 2 to 8.
        Assert.Contains("scrolled down 450: content 2400 high; slots (entry at y) 2 at -400, 3 at -600, 4 at -800, 5 at -1000, 6 at -1200, 7 at -1400, 8 at -1600", Play.Said);
        // At the end the slots carry entries 10 and 11, and the spare slot is hidden at -2400.
        Assert.Contains("scrolled to the end: content 2400 high; slots (entry at y) 10 at -2000, 11 at -2200, hidden at -2400", Play.Said);
        Assert.Contains("FixedJoystick half up, 1 s: input (0, 0.5), Player2DExample at (8.00, 4.00, 0.00)", Play.Said);
        Assert.Contains("FloatingJoystick dragged up, 1 s: Player3DExample at (0.00, 0.00, 8.00)", Play.Said);
        Assert.Contains("FloatingJoystick released: background shown False", Play.Said);
        Assert.Contains("Joystick_Char dragged to (50, 200): knob held at (50.00, 50.00, 0.00)", Play.Said);
        Assert.Contains("Joystick_Char released: knob back at (50.00, 0.00, 0.00)", Play.Said);
        Assert.Contains("(4.17, 0.00, -10.00) in the world): knob at (4.17, 0.00, -10.00)", Play.Said);
    }

    [Fact]
    public void AHorizontalScrollShowsItsFirstEntryAndRecyclesSlotsForward()
    {
        Play.Reload();
        var tScroll = new GameObject("Scroll", typeof(RectTransform)).AddComponent<RecycleScroll>();
        ((RectTransform)tScroll.transform).sizeDelta = new Vector2(1000f, 300f);
        tScroll.vertical = false;
        tScroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        tScroll.content.SetParent(tScroll.transform, false);
        var tSlot = new GameObject("@RoomSlot", typeof(RectTransform)).AddComponent<RecycleScrollSlot>();
        ((RectTransform)tSlot.transform).sizeDelta = new Vector2(200f, 300f);
        // Registers the slot under the scroll's prefab name so that spawnAllSlots can load it from
        // Resources.
        Resources.Register(tScroll.slotPrefabName, tSlot.gameObject);
        // Twelve entries; right after spawning, one active slot shows entry 0.
        tScroll.spawnAllSlots(12);
        Assert.Contains(tScroll.totalSlotList, tEntry => tEntry.currentSlotIndex == 0 && tEntry.gameObject.activeSelf);

        // Moving the content 450 to the left and stepping one frame makes the scroll recycle its
        // slots, giving entries 2 to 8, the same set the vertical run shows.
        tScroll.content.anchoredPosition = new Vector2(-450f, 0f);
        Engine.Step();
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, tScroll.totalSlotList.Select(tEntry => tEntry.currentSlotIndex).OrderBy(tIndex => tIndex));
    }

    [Fact]
    public void AButtonPressRaisesOnDown()
    {
        Play.Start();
        // A press with no event data already plays the button sound, before any release.
        UIWindowMain.instance.mFreeCoin_Btn.GetComponent<Button>().OnPointerDown(null);
        Assert.Contains("[sound] Effect_Button", Play.Said);
    }

    [Fact]
    public void AFadeInShowsAndEndsWithItsActionAndAFadeOutHides()
    {
        Play.Start();
        FadeUI tFade = CachedManager.instance.AllCoveredFadeUI;
        bool tIsCovered = false;
        // The 2 acts as a rate per second: alpha is near 0.5 after 0.25 s and reaches 1 by 0.55 s,
        // when the action has run.
        tFade.FadeIn(() => tIsCovered = true, 2f);
        Assert.True(tFade.gameObject.activeSelf);
        Play.Wait(0.25f);
        Assert.InRange(tFade.mTargetCanvasGroup.alpha, 0.4f, 0.6f);
        Play.Wait(0.3f);
        Assert.True(tIsCovered);
        Assert.Equal(1f, tFade.mTargetCanvasGroup.alpha);
        // Fading out at the same rate reaches 0 within 0.6 s and deactivates the panel.
        tFade.FadeOut(null, 2f);
        Play.Wait(0.6f);
        Assert.Equal(0f, tFade.mTargetCanvasGroup.alpha);
        Assert.False(tFade.gameObject.activeSelf);
    }

    [Fact]
    public void TheHPGaugeDropsAtOnceAndItsTrailFollows()
    {
        Play.Start();
        Play.StartMatch();
        Play.Wait(2f);
        Flight_User tPlayer = Play.Player;
        // 50 crash damage halves the front gauge at once. The trail gauge lags behind: it reads
        // between 0.55 and 0.99 after 0.1 s and at most 0.52 after 2 more seconds.
        tPlayer.HitCrashDamage(50, GameManager.mUserList.Find(tFlight => tFlight != tPlayer));
        Assert.Equal(0.5f, tPlayer.mHPControl.mHPGaugeImage.fillAmount);
        Play.Wait(0.1f);
        Assert.InRange(tPlayer.mHPControl.mHPLerpGaugeImage.fillAmount, 0.55f, 0.99f);
        Play.Wait(2f);
        Assert.InRange(tPlayer.mHPControl.mHPLerpGaugeImage.fillAmount, 0.5f, 0.52f);
    }

    [Fact]
    public void TheOlderFlightObjectTakesHitsFromOthersOnlyGuardsCrashesAndScoresItsKiller()
    {
        Play.Start();
        Play.StartMatch();
        // A bare FlightObject with 100 HP, level 2 and number 3, placed beside the running match.
        var tOld = new GameObject("OldFlight").AddComponent<FlightObject>();
        tOld.mHPGauge = tOld.gameObject.AddComponent<Image>();
        tOld.mMaxHP = 100;
        tOld.mCurrentHP = 100;
        tOld.mFlight_Level = 2;
        tOld.mFlight_Num = 3;

        // A hit whose ally number equals the plane's own number, 3, does nothing. A hit from ally
        // 0 takes 30, and the gauge then shows 0.7.
        tOld.HitDamage(30, 3, Play.Player);
        Assert.Equal(100, tOld.mCurrentHP);
        tOld.HitDamage(30, 0, Play.Player);
        Assert.Equal(0.7f, tOld.mHPGauge.fillAmount);
        // Of two crash hits in a row only one counts, 70 - 10 = 60. After 0.3 s a hit of 100 kills
        // the plane, and the player gets 20 exp.
        tOld.HitDamage(10, 0f, null, Play.Player);
        tOld.HitDamage(10, 0f, null, Play.Player);
        Assert.Equal(60, tOld.mCurrentHP);
        Play.Wait(0.3f);
        tOld.HitDamage(100, 0, Play.Player);
        Assert.Equal(0, tOld.mCurrentHP);
        Assert.Equal(20, Play.Player.mGetTotalExp);
    }
}
