/*
 * Runs the main lobby window: on opening it shows the selected aircraft, the coin balance and a
 * nickname that is either restored or built at random, and its buttons open the option, shop,
 * share, achievement and leaderboard screens. Aircraft selection cycles over six types, 0 to 5;
 * SetFlightProfile refreshes the cached lobby images and then calls CheckFlight_Open to choose the
 * lock overlay and unlock price. Btn_FlightOpen unlocks types 0 to 3 directly, by score threshold
 * or coins, while types 4 and 5 start a store purchase whose unlock steps are in
 * Purchase_FlightType_4 and _5. Starting a game places the controls, sets the minimap, ensures a
 * nickname and switches scene. Most state is in static GameManager fields shared with other
 * windows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;

public class UIWindowMain : UIWindow
{
    /// <summary>
    /// NonCloseBack opens the exit dialog only while this object is inactive.
    /// </summary>
    public GameObject mUIIntro;

    /// <summary>
    /// Moved at game start onto one of the anchors below, chosen by GameManager.mIsControl_Right.
    /// </summary>
    public RectTransform mJoystick_Transform;
    public RectTransform mSkill_Transform;

    /// <summary>
    /// The anchors are only read; their world positions are copied onto the joystick and skill
    /// transforms.
    /// </summary>
    public RectTransform mJoystick_LeftTransPos;
    public RectTransform mJoystick_RightTransPos;

    public RectTransform mSkill_LeftTransPos;
    public RectTransform mSkill_RightTransPos;

    public TextMeshProUGUI mUserCoin_Text;

    public TMP_InputField mInputField;

    public Animation mOpenEffect_Ani;
    public Animation mArrowEffect_Ani;

    /// <summary>
    /// Lock overlay pieces. mLockImg_0 and mLockImg_2 show for every locked aircraft. mLockImg_1
    /// selects one of three unlock panels: 0 for the score goal (type 1), 1 for a coin price (types
    /// 2 and 3), 2 for a store price (types 4 and 5).
    /// </summary>
    public GameObject mLockImg_0;
    public GameObject[] mLockImg_1 = new GameObject[3];
    public GameObject mLockImg_2;

    /// <summary>
    /// Index 0 is shown when GameManager.mIsKorean is set, index 1 otherwise.
    /// </summary>
    public GameObject[] mLockScore_Lang = new GameObject[2];
    /// <summary>
    /// Indexed the same way as mLockImg_1, one price label per unlock panel.
    /// </summary>
    public TextMeshProUGUI[] mLockImg_1_Price = new TextMeshProUGUI[3];

    /// <summary>
    /// Index 0 shows the score progress text while the total is under 5000; index 1 shows once it
    /// is reached.
    /// </summary>
    public GameObject[] mLockScore_TextObject = new GameObject[2];

    public GameObject mFreeCoin_Btn;

    public GameObject mCoinGetEffect;
    public Image mCoinGetEffect_Img;
    /// <summary>
    /// Eight frames, which CoinEffectRootine plays through twice.
    /// </summary>
    public Sprite[] mCoinEffect_Sprite = new Sprite[8];
    /// <summary>
    /// Kept so that a new coin effect, or closing the window, can stop the one already running.
    /// </summary>
    private Coroutine mCoinEffectCoroutine;
    /// <summary>
    /// mNum_0 and mNum_1 hold the two LanguageScript.mNickName indices from the last nickname roll.
    /// </summary>
    int mNum_0;
    int mNum_1;

    /// <summary>
    /// Resolved through UIWindowManager on each access rather than cached in this class.
    /// </summary>
    public static UIWindowMain instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowMain>();
        }
    }

    /// <summary>
    /// Refreshes the aircraft, coins and nickname before base.OnBeforeOpen runs, so the window is
    /// filled before it is shown. A stored nickname is reused; when it is empty, a random one is
    /// rolled, which also reaches SetUser_NickName.
    /// </summary>
    public override void OnBeforeOpen()
    {
        SetFlightProfile(GameManager.mActor_FlightType);
        mUserCoin_Text.SetText(GameManager.GetUser_Coin().ToString());

        GameManager.LoadData_LastNickName();
        if(!string.IsNullOrEmpty(GameManager.mUser_NickName))
        {
            mInputField.text = GameManager.mUser_NickName;
            Singleton<GameManager>.instance.SetUser_NickName(mInputField.textComponent);
        }
        else
        {
            Btn_NickNameDice();
        }

        base.OnBeforeOpen();
    }

    /// <summary>
    /// The arrow animation plays only on normal opens; forced opens skip it.
    /// </summary>
    public override void Open(bool tForce = false)
    {
        base.Open(tForce);
        if (tForce == false)
        {
            mArrowEffect_Ani.Play();
        }
    }

    /// <summary>
    /// The open counter lives in a static GameManager field, so sign-in is attempted only on the
    /// first opening. Later sign-in comes from the achievement or leaderboard buttons or from the
    /// options window.
    /// </summary>
    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        GameManager.mOpenCount_Main++;
        if (GameManager.mOpenCount_Main <= 1)
        {
            Singleton<GoogleManager>.instance.GoogleLogin();
        }
    }

    /// <summary>
    /// Stopping the coroutine here skips its final SetActive(false), so the effect object stays in
    /// whatever state it had when the window closed.
    /// </summary>
    public override void OnAfterClose()
    {
        base.OnAfterClose();
        if(mCoinEffectCoroutine != null)
        {
            StopCoroutine(mCoinEffectCoroutine);
            mCoinEffectCoroutine = null;
        }
    }

    /// <summary>
    /// Opens the store's developer page in the external browser and logs a menu analytics event.
    /// </summary>
    public void Btn_MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_MoreGame, 0);
    }

    public void Btn_Option()
    {
        UIWindowOption.instance.Open();
    }

    /// <summary>
    /// Shares the game's store link with an empty message text.
    /// </summary>
    public void Btn_Share()
    {
        GeneralShare share = new GeneralShare();
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Share, 0);
        share.shareText(string.Empty, "https://play.google.com/store/apps/details?id=com.garnemex.s1945.io");
    }

    /// <summary>
    /// When the player is not signed in, this button only starts sign-in; the achievements screen
    /// needs a second press after that.
    /// </summary>
    public void Btn_Achieve()
    {
        if (GameManager.mIsGoogleLogin)
        { 
            Singleton<GoogleManager>.instance.Show_Achievements();
            Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Achievements, 0);
        }
        else
        {
            Singleton<GoogleManager>.instance.GoogleLogin();
        }
    }

    /// <summary>
    /// Works like Btn_Achieve: it shows the best-score leaderboard only when signed in and
    /// otherwise starts sign-in.
    /// </summary>
    public void Btn_LeaderBoard()
    {
        if (GameManager.mIsGoogleLogin)
        {
            Singleton<GoogleManager>.instance.Show_Leaderboard_ID(GPGSIds.leaderboard_best_score);
            Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_LeaderBoard, 0);
        }
        else
        {
            Singleton<GoogleManager>.instance.GoogleLogin();
        }

    }

    /// <summary>
    /// Clears the free-coin ready marker as soon as the free-coin window is opened.
    /// </summary>
    public void Btn_FreeCoin()
    {
        UIWindowFreeCoin.instance.Open();
        GameManager.mIsReadyFreeCoin = 0;
    }

    /// <summary>
    /// A locked aircraft opens the trial question window instead of starting. Trial_RewardStart
    /// repeats the same setup without this lock check.
    /// </summary>
    public void Btn_GameStart()
    {
        if (GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] == true)
        {
            // When the flag is false, the joystick goes left and the skill button right; when it
            // is true, the layout is mirrored.
            if (GameManager.mIsControl_Right == false)
            {
                mJoystick_Transform.position = mJoystick_LeftTransPos.position;
                mSkill_Transform.position = mSkill_RightTransPos.position;
            }
            else
            {
                mJoystick_Transform.position = mJoystick_RightTransPos.position;
                mSkill_Transform.position = mSkill_LeftTransPos.position;
            }

            // The minimap object lives in CachedManager and is toggled here so the in-game scene
            // starts with the player's setting.
            if (GameManager.mIsMiniMap_On == true)
            {
                Singleton<CachedManager>.instance.mpMiniMap.SetActive(true);
            }
            else
            {
                Singleton<CachedManager>.instance.mpMiniMap.SetActive(false);
            }

            // A name of zero or one character is replaced with "<UnNamed>". The input field and
            // SetUser_NickName are updated to match.
            if(GameManager.mUser_NickName.Length <= 1)
            {
                GameManager.mUser_NickName = "<UnNamed>";
                mInputField.text = GameManager.mUser_NickName;
                Singleton<GameManager>.instance.SetUser_NickName(mInputField.textComponent);
            }

            // The selected aircraft type is sent as the event value.
            Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_GameStart, GameManager.mActor_FlightType);
            GameSceneManager.ChangeScene(GameSceneManager.SceneType.InGame);
        }
        else
        {
            UIWindowTrialQuestion.instance.Open();
        }
    }

    /// <summary>
    /// Starts a game with the currently selected aircraft whether or not it is unlocked. It closes
    /// the trial question window first and logs the ad-start event instead of the game-start event.
    /// </summary>
    public void Trial_RewardStart()
    {
        UIWindowTrialQuestion.instance.Close();
        if (GameManager.mIsControl_Right == false)
        {
            mJoystick_Transform.position = mJoystick_LeftTransPos.position;
            mSkill_Transform.position = mSkill_RightTransPos.position;
        }
        else
        {
            mJoystick_Transform.position = mJoystick_RightTransPos.position;
            mSkill_Transform.position = mSkill_LeftTransPos.position;
        }

        if (GameManager.mIsMiniMap_On == true)
        {
            Singleton<CachedManager>.instance.mpMiniMap.SetActive(true);
        }
        else
        {
            Singleton<CachedManager>.instance.mpMiniMap.SetActive(false);
        }

        if (GameManager.mUser_NickName.Length <= 1)
        {
            GameManager.mUser_NickName = "<UnNamed>";
            mInputField.text = GameManager.mUser_NickName;
            Singleton<GameManager>.instance.SetUser_NickName(mInputField.textComponent);
        }

        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Ad_Start, GameManager.mActor_FlightType);
        GameSceneManager.ChangeScene(GameSceneManager.SceneType.InGame);
    }

    /// <summary>
    /// The nickname list is split in halves: the first half is used for Korean and the second half
    /// for other languages. Two picks are joined together and may be the same entry. Random.Range
    /// with ints excludes its maximum, so for Count 40 Korean gets 0..19 and other languages
    /// 20..39; for Count 41 the split is 0..19 and 20..40. The list must not be empty.
    /// </summary>
    public void Btn_NickNameDice()
    {
        if(GameManager.mIsKorean == true)
        {
            mNum_0 = Random.Range(0, LanguageScript.mNickName.Count / 2);
            mNum_1 = Random.Range(0, LanguageScript.mNickName.Count / 2);
        }
        else
        {
            mNum_0 = Random.Range(LanguageScript.mNickName.Count / 2, LanguageScript.mNickName.Count);
            mNum_1 = Random.Range(LanguageScript.mNickName.Count / 2, LanguageScript.mNickName.Count);
        }
        mInputField.text = LanguageScript.mNickName[mNum_0] + LanguageScript.mNickName[mNum_1];
        Debug.Log(mNum_0.ToString() + "  :  " + LanguageScript.mNickName[mNum_0] + "   , " + mNum_1.ToString() + "  :  " + LanguageScript.mNickName[mNum_1]);
        Singleton<GameManager>.instance.SetUser_NickName(mInputField.textComponent);

        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Nick_Random, 0);
    }

    /// <summary>
    /// Opens the coin shop and logs the shop-open analytics event.
    /// </summary>
    public void Btn_PlusGold()
    {
        Debug.Log("!!");
        UIWindowCoinShop.instance.Open();
        
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Shop_Open, 0);
    }

    /// <summary>
    /// Steps the selection back and wraps from 0 to 5. Both type fields move together, and the
    /// profile is redrawn from mMainFlightType.
    /// </summary>
    public void Btn_LeftChange()
    {
        if (GameManager.mMainFlightType > 0)
        {
            GameManager.mMainFlightType--;
            GameManager.mActor_FlightType--;
            SetFlightProfile(GameManager.mMainFlightType);
        }
        else
        {
            GameManager.mMainFlightType = 5;
            GameManager.mActor_FlightType = 5;
            SetFlightProfile(GameManager.mMainFlightType);
        }
        return;
    }

    /// <summary>
    /// Steps the selection forward and wraps from 5 to 0, mirroring Btn_LeftChange.
    /// </summary>
    public void Btn_RightChage()
    {
        if (GameManager.mMainFlightType < 5)
        {
            GameManager.mMainFlightType++;
            GameManager.mActor_FlightType++;
            SetFlightProfile(GameManager.mMainFlightType);
        }
        else
        {
            GameManager.mMainFlightType = 0;
            GameManager.mActor_FlightType = 0;
            SetFlightProfile(GameManager.mMainFlightType);
        }
        return;
    }

    /// <summary>
    /// Shows or hides the lock UI for one aircraft type. For type 1 with a total score of 3200, the
    /// progress label reads "3200/5000". A locked type 0 has no case, so only the shared overlays
    /// are turned on and the three panels keep the state from the previous call.
    /// </summary>
    public void CheckFlight_Open(int tTypeNum)
    {
        if (GameManager.mUser_FlightOpen[tTypeNum] == false)
        {
            Singleton<CachedManager>.instance.mMainLockFlight.SetActive(true);
            mLockImg_0.SetActive(true);
            switch (tTypeNum)
            {
                case 1:
                    mLockImg_1[0].SetActive(true);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(false);
                    if (GameManager.mUser_TotalScore >= 5000)
                    {
                        mLockScore_TextObject[0].SetActive(false);
                        mLockScore_TextObject[1].SetActive(true);
                    }
                    else
                    {
                        mLockScore_TextObject[0].SetActive(true);
                        mLockScore_TextObject[1].SetActive(false);
                        mLockImg_1_Price[0].SetText(GameManager.mUser_TotalScore.ToString() + "/5000");
                    }

                    if(GameManager.mIsKorean == true)
                    {
                        mLockScore_Lang[0].SetActive(true);
                        mLockScore_Lang[1].SetActive(false);
                    }
                    else
                    {
                        mLockScore_Lang[0].SetActive(false);
                        mLockScore_Lang[1].SetActive(true);
                    }
                    break;

                case 2:
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(true);
                    mLockImg_1[2].SetActive(false);
                    // These coin labels match the amounts Btn_FlightOpen charges for types 2 and
                    // 3.
                    mLockImg_1_Price[1].SetText("1000");
                    break;

                case 3:
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(true);
                    mLockImg_1[2].SetActive(false);
                    mLockImg_1_Price[1].SetText("2000");
                    break;

                case 4:
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(true);
                    if(GameManager.mIsKorean == true)
                    {
                        // Types 4 and 5 show a price text chosen by the language flag.
                        mLockImg_1_Price[2].SetText("\\ 1,650");
                    }
                    else
                    {
                        mLockImg_1_Price[2].SetText("$ 1.49");
                    }
                    break;

                case 5:
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(true);
                    if(GameManager.mIsKorean == true)
                    {
                        mLockImg_1_Price[2].SetText("\\ 1,650");
                    }
                    else
                    {
                        mLockImg_1_Price[2].SetText("$ 1.49");
                    }
                    break;
            }
            // The shared overlay and the trial ad icon show for every locked type.
            mLockImg_2.SetActive(true);
            Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(true);
        }
        else
        {
            // For an unlocked type, only the lock container and the trial icon are hidden; the
            // individual lock images are left as they are.
            Singleton<CachedManager>.instance.mMainLockFlight.SetActive(false);
            Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
        }
    }


    /// <summary>
    /// The aircraft sprite array holds four sprites per type, and the first one is used, so type 3
    /// reads index 12. Skill sprite and name are indexed by type directly. The loop enables only
    /// the selected type's bullet preview among six, and CheckFlight_Open then sets the lock state.
    /// </summary>
    public void SetFlightProfile(int tTypeNum)
    {
        Singleton<CachedManager>.instance.mMainFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[tTypeNum * 4];
        Singleton<CachedManager>.instance.mMainSkill_Image.sprite = Singleton<CachedManager>.instance.mUserSkill_Sprite[tTypeNum];
        Singleton<CachedManager>.instance.mMainSkillName_Text.SetText(Singleton<CachedManager>.instance.mMainSkillName[tTypeNum]);

        for (int i = 0; i < 6; i++)
        {
            if (i != tTypeNum)
            {
                Singleton<CachedManager>.instance.mMainFlight_Bullet[i].SetActive(false);
            }
            else
            {
                Singleton<CachedManager>.instance.mMainFlight_Bullet[i].SetActive(true);
            }
        }
        CheckFlight_Open(tTypeNum);
    }

    /// <summary>
    /// Only logs the nickname-written analytics event.
    /// </summary>
    public void Set_NickName_End()
    {
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Nick_Write, 0);
    }

    /// <summary>
    /// Acts on mActor_FlightType. Type 0 unlocks with no check. Type 1 needs a total score of at
    /// least 5000 and does nothing otherwise. Types 2 and 3 spend coins or open the coin shop.
    /// Types 4 and 5 only start a store purchase.
    /// </summary>
    public void Btn_FlightOpen()
    {
        switch (GameManager.mActor_FlightType)
        {
            case 0:
                mLockImg_0.SetActive(false);
                mLockImg_1[0].SetActive(false);
                mLockImg_1[1].SetActive(false);
                mLockImg_1[2].SetActive(false);
                mLockImg_2.SetActive(false);
                GameManager.mUser_FlightOpen[0] = true;
                GameManager.SaveData_FlightOpen();
                mOpenEffect_Ani.Play();
                Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
                break;

            case 1:
                if(GameManager.mUser_TotalScore >= 5000)
                {
                    mLockImg_0.SetActive(false);
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(false);
                    mLockImg_2.SetActive(false);
                    GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] = true;
                    GameManager.SaveData_FlightOpen();
                    mOpenEffect_Ani.Play();
                    Singleton<SoundManager>.instance.Effect_Flight_UnLock();
                    Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
                    if (GameManager.mIsGoogleLogin)
                    {
                        Singleton<GoogleManager>.instance.Active_Achievements(GPGSIds.achievement_flying_pancakes_open);
                    }
                    Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Get_Plane, GameManager.mActor_FlightType);
                }
                break;

            case 2:
                if(GameManager.IsCheckCoin(1000) == true)
                {
                    mLockImg_0.SetActive(false);
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(false);
                    mLockImg_2.SetActive(false);
                    // The coins are deducted and the label refreshed. Both the open flags and the
                    // coin balance are saved, so neither is lost on restart.
                    GameManager.SetChangeUser_Coin(-1000);
                    GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] = true;
                    mUserCoin_Text.SetText(GameManager.GetUser_Coin().ToString());
                    GameManager.SaveData_FlightOpen();
                    GameManager.SaveData_Coin();
                    mOpenEffect_Ani.Play();
                    Singleton<SoundManager>.instance.Effect_Flight_UnLock();
                    Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
                    if (GameManager.mIsGoogleLogin)
                    {
                        Singleton<GoogleManager>.instance.Active_Achievements(GPGSIds.achievement_hayate_open);
                    }
                    Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Get_Plane, GameManager.mActor_FlightType);
                }
                else
                {
                    UIWindowCoinShop.instance.Open();
                }
                break;

            case 3:
                if(GameManager.IsCheckCoin(2000) == true)
                {
                    mLockImg_0.SetActive(false);
                    mLockImg_1[0].SetActive(false);
                    mLockImg_1[1].SetActive(false);
                    mLockImg_1[2].SetActive(false);
                    mLockImg_2.SetActive(false);
                    GameManager.SetChangeUser_Coin(-2000);
                    GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] = true;
                    mUserCoin_Text.SetText(GameManager.GetUser_Coin().ToString());
                    GameManager.SaveData_FlightOpen();
                    GameManager.SaveData_Coin();
                    mOpenEffect_Ani.Play();
                    Singleton<SoundManager>.instance.Effect_Flight_UnLock();
                    Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
                    if (GameManager.mIsGoogleLogin)
                    {
                        Singleton<GoogleManager>.instance.Active_Achievements(GPGSIds.achievement_fockewulf_open);
                    }
                    Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Get_Plane, GameManager.mActor_FlightType);
                }
                else
                {
                    UIWindowCoinShop.instance.Open();
                }
                break;

            case 4:
                // Only starts the purchase; the unlock steps are in Purchase_FlightType_4.
                PurchaseManager.instance.Purchase(ProductIDs.mProductID_6);
                break;

            case 5:
                PurchaseManager.instance.Purchase(ProductIDs.mProductID_7);
                break;
        }
    }

    /// <summary>
    /// Unlocks the entry at mActor_FlightType, not a fixed index, so the aircraft must still be
    /// selected when this runs. It then saves, plays the effects and reports the achievement.
    /// </summary>
    public void Purchase_FlightType_4()
    {
        mLockImg_0.SetActive(false);
        mLockImg_1[0].SetActive(false);
        mLockImg_1[1].SetActive(false);
        mLockImg_1[2].SetActive(false);
        mLockImg_2.SetActive(false);
        GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] = true;
        GameManager.SaveData_FlightOpen();
        mOpenEffect_Ani.Play();
        Singleton<SoundManager>.instance.Effect_Flight_UnLock();
        Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
        if (GameManager.mIsGoogleLogin)
        {
            Singleton<GoogleManager>.instance.Active_Achievements(GPGSIds.achievement_shinden_open);
        }
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Get_Plane, GameManager.mActor_FlightType);
    }

    /// <summary>
    /// Same steps as Purchase_FlightType_4, with a different achievement id.
    /// </summary>
    public void Purchase_FlightType_5()
    {
        mLockImg_0.SetActive(false);
        mLockImg_1[0].SetActive(false);
        mLockImg_1[1].SetActive(false);
        mLockImg_1[2].SetActive(false);
        mLockImg_2.SetActive(false);
        GameManager.mUser_FlightOpen[GameManager.mActor_FlightType] = true;
        GameManager.SaveData_FlightOpen();
        mOpenEffect_Ani.Play();
        Singleton<SoundManager>.instance.Effect_Flight_UnLock();
        Singleton<CachedManager>.instance.mMainTrialAd_Icon.SetActive(false);
        if (GameManager.mIsGoogleLogin)
        {
            Singleton<GoogleManager>.instance.Active_Achievements(GPGSIds.achievement_mosquito_open);
        }
        Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_Get_Plane, GameManager.mActor_FlightType);
    }

    /// <summary>
    /// Stops any running instance first, so two coroutines never set the sprite at the same time.
    /// </summary>
    public void GetCoinEffect()
    {
        if (mCoinEffectCoroutine != null)
            StopCoroutine(mCoinEffectCoroutine);
        mCoinEffectCoroutine = StartCoroutine(CoinEffectRootine());
    }
    /// <summary>
    /// Two passes of 8 frames at 0.1 s each, about 1.6 s in total, after which the effect is
    /// hidden.
    /// </summary>
    IEnumerator CoinEffectRootine()
    {
        mCoinGetEffect.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                mCoinGetEffect_Img.sprite = mCoinEffect_Sprite[j];
                yield return new WaitForSeconds(0.1f);
            }
        }
        mCoinGetEffect.SetActive(false);
    }

    /// <summary>
    /// The back key opens the exit dialog only when the intro is not showing; otherwise it does
    /// nothing.
    /// </summary>
    public override void NonCloseBack()
    {
        if(mUIIntro.activeSelf == false)
        {
            UIWindowExit.instance.Open();
        }
    }
}
