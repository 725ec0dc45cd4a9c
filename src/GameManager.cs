/*
 * Holds the game's shared state and lifecycle: static fields keep the player's saved progress,
 * options, coin balance and the live list of every flight in a match. On Awake it sets the frame
 * rate, passes the current Unity activity to a Java plugin object, reads the device locale to pick
 * language text, loads PlayerPrefs and schedules a local notification. StartGame spawns 25 AI
 * flights over time and starts a ranking refresh that repeats every two seconds. InitInGame
 * re-initializes existing flights, spawns the player and builds the first ranking. Rankings sort
 * mUserList by total experience, copy the top five into Rank and redraw five leaderboard rows.
 * Data is saved on pause, quit and every coin change, and resuming reloads the free-coin timer
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Assets.SimpleAndroidNotifications;

public class GameManager : Singleton<GameManager>
{
    public static int mActor_FlightType;
    public static string mUser_NickName;
    public static int mActor_UseSpecialCount;
    public static bool mUse_Joystick;
    /// <summary>
    /// Kept private so changes go through SetChangeUser_Coin, which also refreshes the coin labels
    /// and persists the new balance.
    /// </summary>
    private static int mUser_Coin;
    public static int mUser_BestScore;
    public static int mUser_BestKill;
    public static int mUser_TotalKill;
    public static int mUser_TotalScore;
    public static bool mIsKorean;
    public static int mReviewClear;
    public static string mExitDataTime;
    public static float mFreeCoinTimer;
    public static int mIsReadyFreeCoin;
    public static float mUserGamePlayTime;
    public static Coroutine mUserGamePlayTimer;
    public static int mMainFlightType;
    /// <summary>
    /// Index of the player in the sorted mUserList, zero-based, so 0 is first place and 4 or more
    /// puts the player in the fifth leaderboard row.
    /// </summary>
    protected static int mMyRanking;
    public static int mRankTopScore;
    public static int mContinueCount;
    public static LanguageScript mLanguage;

    public static bool mIsPause = false;
    public static float mTimeScale = 1f;
    public static bool mIsInGamePlaying = false;
    public static bool mIsSound_On = true;
    public static bool mIsControl_Right = false;
    public static bool mIsMiniMap_On = true;
    public static bool mIsGoogleLogin = false;
    public static bool[] mUser_FlightOpen = new bool[6];
    public static int mThisTimeReviewPop = 0;
    /// <summary>
    /// One entry per leaderboard row, filled by SortRank with the five highest-scoring flights.
    /// </summary>
    public static FlightObjectControl[] Rank = new FlightObjectControl[5];
    public static List<FlightObjectControl> mUserList = new List<FlightObjectControl>();
    public static Flight_User mPlayerData = new Flight_User();
    public static List<RankData> mRankData = new List<RankData>();
    public static bool mIsActive_GiveUpPopUp = false;
    public static bool mIsActive_Continue = false;
    public static int mOpenCount_Main = 0;

    /// <summary>
    /// Created lazily by GetJavaObject and reused for every plugin call.
    /// </summary>
    private AndroidJavaObject javaObj;
    /// <summary>
    /// Cached yield instructions, reused on every wait instead of being allocated each time.
    /// </summary>
    private WaitForSeconds mRankRefresh_Delay = new WaitForSeconds(2f);
    private WaitForSeconds mSpawnDelay = new WaitForSeconds(0.1f);

    /// <summary>
    /// Frame time scaled by mTimeScale, so setting mTimeScale to 0 stops code that uses it while
    /// Time.deltaTime keeps running; at 60 fps with mTimeScale 0.5 it gives about 0.0083.
    /// </summary>
    public static float mGameDeltaTime
    {
        get { return Time.deltaTime * mTimeScale; }
    }

    private void Awake()
    {
        // vSync is switched off so that targetFrameRate takes effect.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        // Order matters: the plugin gets the activity before AndroidCheck queries the locale. The
        // language setup comes before SetNotification, which reads LanguageScript.mDialog.
        // LoadData comes before the audio listener is set, because it loads mIsSound_On.
        Call_SetUnityActivity();
        AndroidCheck();
        LoadData();
        Singleton<CachedManager>.instance.Camera_AudioListener.enabled = mIsSound_On;
        SetNotification();
    }

    private AndroidJavaObject GetJavaObject()
    {
        if (javaObj == null)
        {
            javaObj = new AndroidJavaObject("com.valtetix.androidplugin.MainActivity");
        }
        return javaObj;
    }

    private void Call_SetUnityActivity()
    {
        // Both Java handles are disposed when the using blocks end. The plugin keeps its own
        // reference to the activity passed to it.
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject _activity = jclass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                GetJavaObject().Call("SetUnityActivity", _activity);
            }
        }
    }

    public void ToastMessage(string tString)
    {
        GetJavaObject().Call("ToastMessage", tString);
    }

    private void AndroidCheck()
    {
        string androidLocale = GetJavaObject().Call<string>("GetLocale");

        // Only the exact string "KR" selects Korean; any other locale code leaves mIsKorean false.
        mIsKorean = androidLocale == "KR";

        LanguageScript.Set_NickName();
        LanguageScript.Set_Dialog();
        LanguageScript.UIChange();
    }

    /// <summary>
    /// Writes every persisted value but the nickname, which InitInGame saves on its own. It also
    /// stamps the exit time with the current clock.
    /// </summary>
    public static void SaveData()
    {
        SaveData_Coin();
        SaveData_FlightOpen();
        SaveData_Option();
        SaveData_BestScore();
        SaveData_BestKill();
        SaveData_UserReview();
        SaveData_TotalKill();
        SaveData_ExitDataTime();
        SaveData_FreeCoinTimer();
        SaveData_ReadyFreeCoin();
        SaveData_TotalScore();
    }

    public static void SaveData_Coin()
    {
        PlayerPrefs.SetInt("UserData_Coin", mUser_Coin);
    }

    public static void SaveData_FlightOpen()
    {
        for (int i = 0; i < mUser_FlightOpen.Length; i++)
        {
            PlayerPrefs.SetInt("UserData_FlightOpen_" + i, mUser_FlightOpen[i] ? 1 : 0);
        }
    }

    public static void SaveData_Option()
    {
        PlayerPrefs.SetInt("Option_Sound", mIsSound_On ? 1 : 0);
        // Stored inverted: right-hand control is written as 0 and left as 1, and LoadData_Option
        // reverses the mapping.
        PlayerPrefs.SetInt("Option_Control", mIsControl_Right ? 0 : 1);
        PlayerPrefs.SetInt("Option_MiniMap", mIsMiniMap_On ? 1 : 0);
    }

    public static void SaveData_LastNickName()
    {
        PlayerPrefs.SetString("LastNickName", mUser_NickName);
    }

    public static void SaveData_BestScore()
    {
        PlayerPrefs.SetInt("User_BestScore", mUser_BestScore);
    }

    public static void SaveData_BestKill()
    {
        PlayerPrefs.SetInt("User_BestKill", mUser_BestKill);
    }

    public static void SaveData_TotalKill()
    {
        PlayerPrefs.SetInt("User_TotalKill", mUser_TotalKill);
    }

    public static void SaveData_UserReview()
    {
        PlayerPrefs.SetInt("User_Review", mReviewClear);
    }

    public static void SaveData_ExitDataTime()
    {
        // Writes the current time, not mExitDataTime, so each save records when it happened.
        PlayerPrefs.SetString("User_ExitDataTime", DateTime.Now.ToString());
    }

    public static void SaveData_FreeCoinTimer()
    {
        PlayerPrefs.SetFloat("User_FreeCoinTimer", mFreeCoinTimer);
    }

    public static void SaveData_ReadyFreeCoin()
    {
        PlayerPrefs.SetInt("User_ReadyFreeCoin", mIsReadyFreeCoin);
    }

    public static void SaveData_TotalScore()
    {
        PlayerPrefs.SetInt("User_TotalScore", mUser_TotalScore);
    }

    public static void LoadData()
    {
        // GetInt returns 0 when "First" was never written, so this block runs only on the first
        // launch. It starts the player at ranking 25 with no top score.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            mMyRanking = 25;
            mRankTopScore = 0;
            PlayerPrefs.SetInt("First", 1);
        }
        LoadData_FlightOpen();
        LoadData_Option();
        LoadData_UserCoin();
        LoadData_LastNickName();
        LoadData_BestKill();
        LoadData_BestScore();
        LoadData_TotalKill();
        LoadData_Review();
        LoadData_ExitDataTime();
        LoadData_FreeCoinTimer();
        LoadData_ReadyFreeCoin();
        LoadData_TotalScore();
        // Saving right after loading writes the defaults back on a fresh install. Because
        // LoadData_ExitDataTime ran first, mExitDataTime still holds the previous session's time
        // while the stored value becomes now.
        SaveData();
    }

    public static void LoadData_FlightOpen()
    {
        // Flight 0 is always unlocked and is never read from storage; only indices 1 to 5 depend
        // on saved flags.
        mUser_FlightOpen[0] = true;
        for (int i = 1; i < mUser_FlightOpen.Length; i++)
        {
            mUser_FlightOpen[i] = PlayerPrefs.GetInt("UserData_FlightOpen_" + i, 0) != 0;
        }
    }

    public static void LoadData_Option()
    {
        mIsSound_On = PlayerPrefs.GetInt("Option_Sound", 1) != 0;
        // A missing key defaults to 1, which maps to false, so a new install starts with left-hand
        // control.
        mIsControl_Right = PlayerPrefs.GetInt("Option_Control", 1) == 0;
        mIsMiniMap_On = PlayerPrefs.GetInt("Option_MiniMap", 1) != 0;
    }

    public static void LoadData_UserCoin()
    {
        // A new install starts with 250 coins.
        mUser_Coin = PlayerPrefs.GetInt("UserData_Coin", 250);
    }

    public static void LoadData_LastNickName()
    {
        // Without a saved key, mUser_NickName keeps its current value, which is null on a fresh
        // start.
        if (PlayerPrefs.HasKey("LastNickName"))
        {
            mUser_NickName = PlayerPrefs.GetString("LastNickName");
        }
    }

    public static void LoadData_BestScore()
    {
        mUser_BestScore = PlayerPrefs.GetInt("User_BestScore", 0);
    }

    public static void LoadData_BestKill()
    {
        mUser_BestKill = PlayerPrefs.GetInt("User_BestKill", 0);
    }

    public static void LoadData_TotalKill()
    {
        mUser_TotalKill = PlayerPrefs.GetInt("User_TotalKill", 0);
    }

    public static void LoadData_Review()
    {
        mReviewClear = PlayerPrefs.GetInt("User_Review", 0);
    }

    public static void LoadData_ExitDataTime()
    {
        // With no saved value the current time is used, so a first run counts as no time away.
        mExitDataTime = PlayerPrefs.GetString("User_ExitDataTime", DateTime.Now.ToString());
    }

    public static void LoadData_FreeCoinTimer()
    {
        mFreeCoinTimer = PlayerPrefs.GetFloat("User_FreeCoinTimer", 0f);
    }

    public static void LoadData_ReadyFreeCoin()
    {
        // Defaults to 1, so a fresh install starts with the free-coin reward marked ready.
        mIsReadyFreeCoin = PlayerPrefs.GetInt("User_ReadyFreeCoin", 1);
    }

    public static void LoadData_TotalScore()
    {
        mUser_TotalScore = PlayerPrefs.GetInt("User_TotalScore", 0);
    }

    public void User_InGameSpawn()
    {
        Vector3 tSpawnVec = Vector3.zero;
        Transform tInGameTrans = Singleton<GameSceneManager>.instance.mInGameSceneObject.transform;
        Flight_User tUserFlight = new Flight_User();

        // Flight types 0 to 5 each select one pooled prefab. The spawned flight becomes
        // mPlayerData and joins mUserList, so ranking and display code can find it.
        switch (mActor_FlightType)
        {
            case 0:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Base", tSpawnVec, tInGameTrans);
                break;
            case 1:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Lazer", tSpawnVec, tInGameTrans);
                break;
            case 2:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Support", tSpawnVec, tInGameTrans);
                break;
            case 3:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Shield", tSpawnVec, tInGameTrans);
                break;
            case 4:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Dash", tSpawnVec, tInGameTrans);
                break;
            case 5:
                tUserFlight = ObjectPool.Spawn<Flight_User>("@FlightUser_Boom", tSpawnVec, tInGameTrans);
                break;
        }

        tUserFlight.mObject_NickName = mUser_NickName;
        tUserFlight.InitFlight(mActor_FlightType, 0);
        mPlayerData = tUserFlight;
        mUserList.Add(tUserFlight);
    }

    public void InGame_Spawn()
    {
        StartCoroutine(AI_SpawnTimer());
        Singleton<CoinObjectManager>.instance.FirstSpawn_Coin();
        StartCoroutine(RankRefresh_Timer());
    }

    private IEnumerator AI_SpawnTimer()
    {
        Vector3 tSpawnVec = default(Vector3);
        Transform tInGameTrans = Singleton<GameSceneManager>.instance.mInGameSceneObject.transform;

        // Spawns 25 AI flights, one every 0.1 seconds, so all are in play about 2.5 seconds after
        // InGame_Spawn.
        for (int i = 0; i < 25; i++)
        {
            yield return mSpawnDelay;

            // Positions fall uniformly inside a square 296 units wide centred on the origin.
            tSpawnVec.x = UnityEngine.Random.Range(-148f, 148f);
            tSpawnVec.y = UnityEngine.Random.Range(-148f, 148f);
            // The int overload of Random.Range excludes its upper bound, so types 0 to 5 match the
            // six switch cases.
            int tType = UnityEngine.Random.Range(0, 6);

            Flight_AI tAI_Flight = new Flight_AI();
            switch (tType)
            {
                case 0:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Base", tSpawnVec, tInGameTrans);
                    break;
                case 1:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Lazer", tSpawnVec, tInGameTrans);
                    break;
                case 2:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Support", tSpawnVec, tInGameTrans);
                    break;
                case 3:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Shield", tSpawnVec, tInGameTrans);
                    break;
                case 4:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Dash", tSpawnVec, tInGameTrans);
                    break;
                case 5:
                    tAI_Flight = ObjectPool.Spawn<Flight_AI>("@FlightAI_Boom", tSpawnVec, tInGameTrans);
                    break;
            }

            // The name joins two random entries from the nickname list, which may be the same
            // entry twice. With a list of 40 names this gives 1600 possible combinations.
            int tNum_0 = UnityEngine.Random.Range(0, LanguageScript.mNickName.Count);
            int tNum_1 = UnityEngine.Random.Range(0, LanguageScript.mNickName.Count);
            tAI_Flight.mObject_NickName = LanguageScript.mNickName[tNum_0] + LanguageScript.mNickName[tNum_1];
            // The loop index goes in as the second InitFlight argument, so AI flights get 0 to 24
            // there, while the player spawn passes 0.
            tAI_Flight.InitFlight(tType, i);
            mUserList.Add(tAI_Flight);
        }

        yield return null;
    }

    /// <summary>
    /// RankRefresh starts this coroutine again, so one call from InGame_Spawn starts a refresh that
    /// repeats every two seconds. Each extra start adds another such chain.
    /// </summary>
    private IEnumerator RankRefresh_Timer()
    {
        yield return mRankRefresh_Delay;
        RankRefresh();
    }

    public void InitInGame()
    {
        for (int i = 0; i < mUserList.Count; i++)
        {
            // Every flight already in the list is re-initialized with its own category and its
            // mAllyNum reduced by one, before the player is spawned and added.
            mUserList[i].InitFlight(mUserList[i].mFlightType_Category, mUserList[i].mAllyNum - 1);
        }
        User_InGameSpawn();
        InitRankRefresh();
        mContinueCount = 0;
        SaveData_LastNickName();
        mActor_UseSpecialCount = 0;
        // The null check stops a second play-time counter from starting when InitInGame runs
        // again, for example after a continue.
        if (mUserGamePlayTimer == null)
        {
            mUserGamePlayTimer = StartCoroutine(GamePlayTimer());
        }
    }

    /// <summary>
    /// Adds raw Time.deltaTime each frame, so mTimeScale has no effect on the measured play time.
    /// </summary>
    public static IEnumerator GamePlayTimer()
    {
        while (true)
        {
            mUserGamePlayTime += Time.deltaTime;
            yield return null;
        }
    }

    public void StopUserGamePlayTimer()
    {
        if (mUserGamePlayTimer != null)
        {
            StopCoroutine(mUserGamePlayTimer);
            mUserGamePlayTimer = null;
            // Reports play time cut to whole seconds, so 95.8 seconds is logged as 95, then resets
            // the counter for the next game.
            Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_PlayTime, (int)mUserGamePlayTime);
            mUserGamePlayTime = 0f;
        }
    }

    private void SortRank()
    {
        // ScoreCompare sorts in descending order of experience. List.Sort is not stable, so
        // flights with equal scores can swap places between refreshes.
        mUserList.Sort(ScoreCompare);
        // Reads mUserList[0] to [4], so the list must hold at least five flights before this runs.
        for (int i = 0; i < Rank.Length; i++)
        {
            Rank[i] = mUserList[i];
        }
        mRankTopScore = Rank[0].mGetTotalExp;
    }

    private void RefreshRankFrames()
    {
        CachedManager tCached = Singleton<CachedManager>.instance;

        // At index 4 or lower the player is shown only in the fifth row with their real position.
        // For example, mMyRanking 12 leaves rows 0 to 3 with the top four and row 4 with the
        // player labelled 13.
        if (mMyRanking >= 4)
        {
            for (int i = 0; i < 4; i++)
            {
                tCached.mRanking_MyFrame[i].SetActive(false);
                RankSetDisplay(i, false);
            }
            RankSetDisplay(4, true);
            tCached.mRanking_MyFrame[4].SetActive(true);
        }
        else
        {
            // Within the top four, all five rows show the top five and only the player's row has
            // its highlight frame on.
            for (int i = 0; i < 5; i++)
            {
                bool tIsMine = mMyRanking == i;
                RankSetDisplay(i, tIsMine);
                tCached.mRanking_MyFrame[i].SetActive(tIsMine);
            }
        }
    }

    public void InitRankRefresh()
    {
        SortRank();
        for (int i = 0; i < mUserList.Count; i++)
        {
            // mAllyNum 0 marks the player. If the player has been removed, mMyRanking keeps its
            // last value.
            if (mUserList[i].mAllyNum == 0)
            {
                mMyRanking = i;
            }
        }
        RefreshRankFrames();
    }

    public void RankRefresh()
    {
        SortRank();
        CachedManager tCached = Singleton<CachedManager>.instance;

        for (int i = 0; i < mUserList.Count; i++)
        {
            if (mUserList[i].mAllyNum == 0)
            {
                mMyRanking = i;
            }

            // The leader gets rank icon 0 and the flight stored as the player's killer gets icon
            // 1. Every other flight has its icon cleared, so icons left from a previous refresh
            // are removed.
            if (i == 0)
            {
                mUserList[0].mFlight_Profile_Icon.sprite = tCached.mFlight_RankIcon[0];
            }
            else if (tCached.mUserKilledByAI != null && mUserList[i] == tCached.mUserKilledByAI)
            {
                mUserList[i].mFlight_Profile_Icon.sprite = tCached.mFlight_RankIcon[1];
            }
            else
            {
                mUserList[i].mFlight_Profile_Icon.sprite = null;
            }
        }

        RefreshRankFrames();
        StartCoroutine(RankRefresh_Timer());
    }

    public void RankSetDisplay(int tNum, bool tIsMyRank)
    {
        // Does nothing once DeleteUser_InGame has set mPlayerData to null, so the leaderboard
        // stays as it was after the player is removed.
        if (mPlayerData == null)
        {
            return;
        }

        CachedManager tCached = Singleton<CachedManager>.instance;

        if (!tIsMyRank)
        {
            tCached.mRanking_NickName[tNum].SetText(Rank[tNum].mObject_NickName);
            tCached.mRanking_Score[tNum].SetText(ScoreToString(Rank[tNum].mGetTotalExp));
            // Each gauge is relative to the leader, so a top score of 2000 and a score of 500 fill
            // it to 0.25. A top score of 0 gives 0 so there is no division by zero.
            tCached.mRanking_Gauge[tNum].fillAmount = mRankTopScore == 0 ? 0f : (float)Rank[tNum].mGetTotalExp / mRankTopScore;

            // A row that is not the player's uses the AI sprite and, for row 4, the fixed label
            // "5". Rows 0 to 3 have fixed numbers, so only row 4's number text is set.
            if (tNum == 4)
            {
                tCached.mRanking_5_Number.SetText("5");
            }
            else
            {
                tCached.mRanking_FlightImg[tNum].sprite = tCached.mAIFlight_Sprite[Rank[tNum].mFlightType_Num];
            }
        }
        else if (tNum >= 4)
        {
            tCached.mRanking_NickName[4].SetText(mPlayerData.mObject_NickName);
            tCached.mRanking_Score[4].SetText(ScoreToString(mPlayerData.mGetTotalExp));
            tCached.mRanking_Gauge[tNum].fillAmount = mRankTopScore == 0 ? 0f : (float)mPlayerData.mGetTotalExp / mRankTopScore;
            // Shows the player's real one-based position, so index 12 is shown as 13.
            tCached.mRanking_5_Number.SetText((mMyRanking + 1).ToString());
            tCached.mRanking_FlightImg[4].sprite = tCached.mUserFlight_Sprite[mPlayerData.mFlightType_Num];
        }
        else
        {
            tCached.mRanking_NickName[tNum].SetText(Rank[tNum].mObject_NickName);
            tCached.mRanking_Score[tNum].SetText(ScoreToString(Rank[tNum].mGetTotalExp));
            tCached.mRanking_Gauge[tNum].fillAmount = mRankTopScore == 0 ? 0f : (float)Rank[tNum].mGetTotalExp / mRankTopScore;
            // The player's own row uses the user sprite set, while row 4 gets the AI sprite of the
            // fifth-placed flight.
            tCached.mRanking_FlightImg[tNum].sprite = tCached.mUserFlight_Sprite[Rank[tNum].mFlightType_Num];
            tCached.mRanking_FlightImg[4].sprite = tCached.mAIFlight_Sprite[Rank[4].mFlightType_Num];
        }
    }

    public string ScoreToString(int tScore)
    {
        // Only scores strictly above 1000 are shortened: 1000 is shown as "1000" and 1500 as
        // "1.5K". Dividing as a float and rounding to two decimals turns 12345 into about
        // "12.35K".
        if (tScore > 1000)
        {
            double tRounded = Math.Round(tScore / 1000f, 2);
            return tRounded + "K";
        }
        return tScore.ToString();
    }

    public int ScoreCompare(FlightObjectControl tX, FlightObjectControl tY)
    {
        // Returns -1 when the first flight has more experience, which puts higher scores first
        // when sorting.
        if (tX.mGetTotalExp > tY.mGetTotalExp)
        {
            return -1;
        }
        if (tX.mGetTotalExp == tY.mGetTotalExp)
        {
            return 0;
        }
        return 1;
    }

    public static void StartGame()
    {
        Singleton<GameManager>.instance.InGame_Spawn();
    }

    private void SkillUp(int tIndex)
    {
        // Levels are capped at 7 and each level costs one skill point. A call at the cap or with
        // no points left changes nothing.
        if (mPlayerData.mSkillLevel[tIndex] >= 7 || mPlayerData.mSkill_Point < 1)
        {
            return;
        }

        mPlayerData.mSkillLevel[tIndex]++;
        mPlayerData.mSkill_Point--;
        mPlayerData.SetStat();

        if (tIndex == 7)
        {
            int tLevel = mPlayerData.mSkillLevel[7];
            // Skill 7 shifts the current cooldown by SpecialRegen at the new level minus
            // SpecialRegen at the previous level. The level is at least 1 after the increment, so
            // index tLevel - 1 is never negative.
            mPlayerData.Set_CurrentSkillCoolTime(-(mPlayerData.mStatData.SpecialRegen[tLevel - 1] - mPlayerData.mStatData.SpecialRegen[tLevel]));
        }

        CachedManager tCached = Singleton<CachedManager>.instance;
        tCached.mUserSkillPoint_Text.SetText("SKILL POINT : " + mPlayerData.mSkill_Point);
        // Gauge fill grows by 0.14 per level from 0.015, so level 1 gives 0.155 and level 7 gives
        // 0.995.
        tCached.mUserSkill_Gauge[tIndex].fillAmount = 0.015f + mPlayerData.mSkillLevel[tIndex] * 0.14f;

        // Using the last point closes the skill menu, puts it back at its fixed position and shows
        // the ranking button and experience frame again.
        if (mPlayerData.mSkill_Point == 0)
        {
            mPlayerData.mIsExtra_Point = false;
            tCached.mSkillUP_Menu.SetActive(false);
            Util.CachedRectTransform(tCached.mSkillUP_Menu).localPosition = new Vector3(35f, 130f, 0f);
            tCached.mRankingBtn.SetActive(true);
            tCached.mExpFrame.SetActive(true);
        }

        Singleton<SoundManager>.instance.Effect_Skill_UP();
    }

    public void SkillUP_Btn_0()
    {
        SkillUp(0);
    }

    public void SkillUP_Btn_1()
    {
        SkillUp(1);
    }

    public void SkillUP_Btn_2()
    {
        SkillUp(2);
    }

    public void SkillUP_Btn_3()
    {
        SkillUp(3);
    }

    public void SkillUP_Btn_4()
    {
        SkillUp(4);
    }

    public void SkillUP_Btn_5()
    {
        SkillUp(5);
    }

    public void SkillUP_Btn_6()
    {
        SkillUp(6);
    }

    public void SkillUP_Btn_7()
    {
        SkillUp(7);
    }

    public void Btn_SoundPlay()
    {
        Singleton<SoundManager>.instance.Effect_Button();
    }

    public void DeleteUser_InGame()
    {
        // After removal the list no longer has an entry with mAllyNum 0, and the null mPlayerData
        // makes RankSetDisplay return early. The object is hidden at once and destroyed five
        // seconds later.
        mUserList.Remove(mPlayerData);
        mPlayerData.gameObject.SetActive(false);
        Destroy(mPlayerData.gameObject, 5f);
        mPlayerData = null;
    }

    public void SetUser_NickName(TMP_Text tText)
    {
        mUser_NickName = tText.text;
    }

    public static bool IsCheckCoin(int tCoin)
    {
        // True when the balance covers the cost; for example a balance of 250 covers a price of
        // 250 but not 251.
        return tCoin <= mUser_Coin;
    }

    public static void SetChangeUser_Coin(int tCoin)
    {
        // Takes a signed amount, so a negative value spends coins. Four coin labels are updated
        // and the balance is saved on every call.
        mUser_Coin += tCoin;
        for (int i = 0; i < 4; i++)
        {
            Singleton<CachedManager>.instance.mUserCoin_Text[i].SetText(mUser_Coin.ToString());
        }
        SaveData_Coin();
    }

    public static int GetUser_Coin()
    {
        return mUser_Coin;
    }

    public static void LoginAcheiveCheck()
    {
        GoogleManager tGoogle = Singleton<GoogleManager>.instance;

        // The checks are cumulative, so 120 total kills activates the 1, 25, 50 and 100 kill
        // achievements in one call.
        if (mUser_TotalKill >= 1)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_1");
        }
        if (mUser_TotalKill >= 25)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_25");
        }
        if (mUser_TotalKill >= 50)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_50");
        }
        if (mUser_TotalKill >= 100)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_100");
        }
        if (mUser_TotalKill >= 250)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_250");
        }
        if (mUser_TotalKill >= 500)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_500");
        }
        if (mUser_TotalKill >= 1000)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_1000");
        }
        if (mUser_TotalKill >= 1500)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_1500");
        }
        if (mUser_TotalKill >= 3000)
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_KILL_3000");
        }
        // Flight 0 is always open and has no achievement, so only unlocks 1 to 5 are checked.
        if (mUser_FlightOpen[1])
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_FLIGHT_1");
        }
        if (mUser_FlightOpen[2])
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_FLIGHT_2");
        }
        if (mUser_FlightOpen[3])
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_FLIGHT_3");
        }
        if (mUser_FlightOpen[4])
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_FLIGHT_4");
        }
        if (mUser_FlightOpen[5])
        {
            tGoogle.Active_Achievements("YOUR_ACHIEVEMENT_ID_FLIGHT_5");
        }
    }

    public static void HalfScreen_AD_Open()
    {
        Debug.Log("HalfScreen_AD_Open");
    }

    public static void HalfScreen_AD_Close()
    {
        Debug.Log("HalfScreen_AD_Close");
    }

    public static void FullScreen_AD_Open()
    {
        Debug.Log("FullScreen_AD_Open");
    }

    public static void FullScreen_AD_Close()
    {
        Debug.Log("FullScreen_AD_Close");
    }

    public static void RewardVideo_AD_Open()
    {
        Debug.Log("RewardVideo_AD_Open");
    }

    public static void SetNotification()
    {
        // Cancels notification id 1 before sending a new one with the same id, so only one stays
        // scheduled.
        NotificationManager.CancelNotification(1);
        DateTime tNow = DateTime.Now;
        DateTime tTarget = tNow.AddDays(3d);
        // Fires at 18:00 local time three days ahead. Run at 10:00 the delay is 3 days 8 hours,
        // and at 20:00 it is 2 days 22 hours.
        DateTime tFireTime = new DateTime(tTarget.Year, tTarget.Month, tTarget.Day, 18, 0, 0);
        TimeSpan tDelay = tFireTime - tNow;
        NotificationManager.SendNotification(1, tDelay, "s1942.IO", LanguageScript.mDialog[6], new Color32(96, 126, 140, 255), true, true, true, "app_icon", null, "default", new NotificationManager.Action[0]);
    }

    public static void SetNotification_Test()
    {
        NotificationManager.CancelNotification(1);
        DateTime tNow = DateTime.Now;
        DateTime tTarget = tNow.AddMinutes(1d);
        // Cutting the time to whole seconds makes the delay slightly under one minute.
        DateTime tFireTime = new DateTime(tTarget.Year, tTarget.Month, tTarget.Day, tTarget.Hour, tTarget.Minute, tTarget.Second);
        TimeSpan tDelay = tFireTime - tNow;
        NotificationManager.SendNotification(1, tDelay, "s1942.IO", LanguageScript.mDialog[6], new Color32(96, 126, 140, 255), true, true, true, "app_icon", null, "default", new NotificationManager.Action[0]);
    }

    private void OnApplicationQuit()
    {
        SaveData();
        Singleton<AnalyticsManager>.instance.OnEventString_Firebase("AppExit");
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // On pause, SaveData stamps the exit time, so on resume mExitDataTime holds the moment
            // the app went to the background.
            SaveData();
            Singleton<FreeCoinTimerManager>.instance.mIsRunTimer = false;
            Singleton<CachedManager>.instance.Camera_AudioListener.enabled = false;
        }
        else
        {
            Singleton<CachedManager>.instance.Camera_AudioListener.enabled = true;
            LoadData_ExitDataTime();
            LoadData_FreeCoinTimer();
            LoadData_ReadyFreeCoin();
        }
    }

    /// <summary>
    /// Plain holder for one leaderboard entry; mRankData holds a list of these.
    /// </summary>
    public class RankData
    {
        public int mRank;
        public int mFlight_SpriteNum;
        public string mUser_Name;
        public int mUser_Score;
    }
}
