/*
 * Holds inspector-assigned references to the in-game camera, UI images, buttons, text fields and
 * sprite tables, which other scripts read through the singleton instance; for example,
 * JoystickController uses IngameCamera and LanguageScript.UIChange writes mUIDialog. Its only
 * behavior is resetting the level and skill point labels on Start.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class CachedManager : Singleton<CachedManager>
{
    #region UIField
    [Header("UI")]
    public RectTransform StaticUICanvasRectTransform;
    /// <summary>
    /// JoystickController converts every screen position to world space through this camera, so it
    /// must be assigned before any joystick updates.
    /// </summary>
    public Camera IngameCamera;
    public AudioListener Camera_AudioListener;
    public FadeUI AllCoveredFadeUI;

    [Header("MAIN")]
    public Image mMainFlight_Image;
    public Image mMainSkill_Image;

    public TextMeshProUGUI mMainSkillName_Text;


    public GameObject mMainLeftChange_Btn;
    public GameObject mMainRightChage_Btn;
    public GameObject mMainFreeCoin_Btn;
    public GameObject mMainReview_Btn;
    public GameObject mMainTrialAd_Icon;
    public GameObject mMainLockFlight;

    [Header("INGAME")]
    public RectTransform mInGameCanvasRectTransform;
    public JoystickController mJoystickController;

    public Image mSkillBtn_Img;
    public Image mSkillBtn_Img_UnActive;
    public Image mSkillBtn_CoolImg;

    public GameObject mpMiniMap;

    public GameObject mSkillUP_Menu;

    public Animation mSkillUp_OpenAni;


    public Image mUserExp_Gauge;
    public TextMeshProUGUI mUserLevel_Text;
    public TextMeshProUGUI mUserLevel_ShadowText;
    public TextMeshProUGUI mUserSkillPoint_Text;

    public GameObject mExpFrame;
    public GameObject mRankingBtn;

    public TextMeshProUGUI mRanking_5_Number;

    public BaseGameObject mUserKilledByAI;
    public BaseGameObject mUserKilledByObject;

    public string mUserKilledByNickName_String;

    public TextMeshProUGUI mKilledNickName;

    public GameObject mKilledAniObject;
    public Animator mKilledAnimator;
    #endregion

    #region ResultField
    [Header("Result")]
    public TextMeshProUGUI mResult_KiledByName_Text;
    public TextMeshProUGUI mResult_Score_Text;
    public TextMeshProUGUI mResult_Kill_Text;
    public TextMeshProUGUI mResult_Level_Text;
    public TextMeshProUGUI mResult_Coin_Text;
    #endregion

    #region UserCoinField
    [Header("UserCoin_Text")]
    public TextMeshProUGUI[] mUserCoin_Text = new TextMeshProUGUI[4];
    #endregion

    #region DialogField
    /// <summary>
    /// LanguageScript.UIChange writes indices 0 to 5 of this array, so it needs at least six
    /// assigned text fields.
    /// </summary>
    public TextMeshProUGUI[] mUIDialog = new TextMeshProUGUI[6];
    #endregion
    #region ARRAY

    public string[] mMainSkillName = new string[6];
    public GameObject[] mMainFlight_Bullet = new GameObject[6];

    public Sprite[] mUserFlight_Sprite = new Sprite[24];
    public Sprite[] mUserBullet_Sprite = new Sprite[1];
    public Sprite[] mUserSkill_Sprite = new Sprite[6];
    public Sprite[] mUserSkill_UnActive_Sprite = new Sprite[6];
    public Sprite[] mFlightGrade_Sprite = new Sprite[4];

    public Sprite[] mAIFlight_Sprite = new Sprite[24];
    public Sprite[] mAIBullet_Sprite = new Sprite[1];

    public Sprite[] mScoreObject_Sprite = new Sprite[5];

    public Image[] mUserSkill_Gauge = new Image[8];
    public Sprite[] mFlight_RankIcon = new Sprite[2];

    public GameObject[] mRanking_MyFrame = new GameObject[5];
    public Image[] mRanking_FlightImg = new Image[5];
    public TextMeshProUGUI[] mRanking_NickName = new TextMeshProUGUI[5];
    public TextMeshProUGUI[] mRanking_Score = new TextMeshProUGUI[5];
    public Image[] mRanking_Gauge = new Image[5];
    #endregion

    #region Start
    void Start()
    {
        // The label and its shadow get the same text, so the two stay in step; the start values
        // show level 1 with one skill point.
        mUserLevel_Text.SetText("Lv. 1");
        mUserLevel_ShadowText.SetText("Lv. 1");
        mUserSkillPoint_Text.SetText("SKILL POINT : 1");
    }
    #endregion
}
