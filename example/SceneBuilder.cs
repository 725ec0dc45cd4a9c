// The host's part of the start: builds in code the scene that Unity would load, with every
// manager, the camera rig, both canvases, the intro, the thirteen windows, the map, and the
// prefabs that ObjectPool spawns. Art and sound are blank placeholders named after what they
// show. The scene is built inactive and activated once, so Awake finds its wiring.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole game in code: a Scene root holding the managers, the in-game map, the camera
/// rig with both canvases and their windows, and, as separate root objects, the prefab templates.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// How many score objects BuildMap makes under ScoreObjects, named ScoreObject_0 to
    /// ScoreObject_149.
    /// </summary>
    const int mScoreObjectCount = 150;
    /// <summary>
    /// Copied into FreeCoinTimerManager.mFreeCoinCoolTime before activation.
    /// </summary>
    const float mFreeCoinCoolTime = 300f;

    /// <summary>
    /// Indexed by plane type 0 to 5. mPlaneNames, mSkillNames and mPrefabTypes must stay in the
    /// same order, because one index picks from all three: type 2 is Hayate, SUMMON and Support,
    /// the type that BuildFlight gives sub-flights.
    /// </summary>
    static readonly string[] mPlaneNames = { "Lightning", "FlyingPancake", "Hayate", "FockeWulf", "Shinden", "Mosquito" };
    static readonly string[] mSkillNames = { "HP RECOVERY", "LASER", "SUMMON", "SHIELD", "DASH", "BOMB" };
    static readonly string[] mPrefabTypes = { "Base", "Lazer", "Support", "Shield", "Dash", "Boom" };
    /// <summary>
    /// Index i pairs with GameManager.SkillUP_Btn_i and with CachedManager.mUserSkill_Gauge[i] in
    /// BuildInGame.
    /// </summary>
    static readonly string[] mSkillUpNames = { "MissileDamage", "BodyDamage", "MaxHP", "HPRegen", "FireRate", "MoveSpeed", "Critical", "SkillCoolTime" };

    /// <summary>
    /// The order matters. The in-game camera's orthographicSize is set before the canvases read it.
    /// InGame is built before Main, because Main takes InGame's joystick and skill button. The
    /// dialogs come after Main, because they take its coin text.
    /// </summary>
    public static void Build()
    {
        var tScene = new GameObject("Scene");
        tScene.SetActive(false);
        Transform tRoot = tScene.transform;

        Transform tManagers = World(tRoot, "Managers").transform;
        // false makes an object with a plain Transform; true would give it a RectTransform.
        var tGameManager = Add<GameManager>(tManagers, "GameManager", false);
        var tCached = Add<CachedManager>(tManagers, "CachedManager", false);
        Add<UIWindowManager>(tManagers, "UIWindowManager", false);
        var tSceneManager = Add<GameSceneManager>(tManagers, "GameSceneManager", false);
        BuildSound(tManagers);
        Add<AnalyticsManager>(tManagers, "AnalyticsManager", false);
        var tAdvertise = Add<AdvertiseManager>(tManagers, "AdvertiseManager", false);
        // Both ad managers sit on AdvertiseManager's own object and are assigned to its fields.
        tAdvertise.mGoogleAd = tAdvertise.gameObject.AddComponent<GoogleAdManager>();
        tAdvertise.mUnityAd = tAdvertise.gameObject.AddComponent<UnityAdManager>();
        Add<GoogleManager>(tManagers, "GoogleManager", false);
        Add<PurchaseManager>(tManagers, "PurchaseManager", false);
        Add<StatData>(tManagers, "StatData", false);
        Add<BulletManager>(tManagers, "BulletManager", false);
        Add<CoinObjectManager>(tManagers, "CoinObjectManager", false);
        var tFreeCoinTimer = Add<FreeCoinTimerManager>(tManagers, "FreeCoinTimerManager", false);
        tFreeCoinTimer.mFreeCoinCoolTime = mFreeCoinCoolTime;

        // The in-game world root is handed to GameSceneManager and holds the walls and the score
        // objects.
        tSceneManager.mInGameSceneObject = World(tRoot, "InGameScene");
        BuildMap(tSceneManager.mInGameSceneObject.transform);

        // The rig is a plain object at the scene root with the in-game camera as its child;
        // mOffset is set 10 units back on z.
        var tRig = Add<CameraFollowObject>(tRoot, "CameraRig", false);
        tRig.mOffset = new Vector3(0f, 0f, -10f);
        var tCamera = Add<Camera>(tRig.transform, "InGameCamera", false);
        // 12 makes the view 24 world units tall; Canvas reads this value to scale both canvases,
        // so it must be set before them.
        tCamera.orthographicSize = 12f;
        tCamera.gameObject.tag = "MainCamera";
        tCamera.gameObject.AddComponent<CameraShake>();
        tCached.IngameCamera = tCamera;
        // The camera's AudioListener is kept in CachedManager as well.
        tCached.Camera_AudioListener = tCamera.gameObject.AddComponent<AudioListener>();
        // Both canvases are children of the camera, so they move with it.
        tCached.StaticUICanvasRectTransform = Canvas(tCamera.transform, "StaticUICanvas");
        tCached.mInGameCanvasRectTransform = Canvas(tCamera.transform, "InGameCanvas");

        SetSprites(tCached);
        GameObject tIntro = BuildIntro(tCached.StaticUICanvasRectTransform);
        UIWindowInGame tInGame = BuildInGame(tCached.mInGameCanvasRectTransform, tCached, tGameManager, tIntro);
        UIWindowMain tMain = BuildMain(tCached.StaticUICanvasRectTransform, tCached, tGameManager, tInGame, tIntro, tFreeCoinTimer);
        BuildDialogs(tCached.StaticUICanvasRectTransform, tCached, tGameManager, tMain);

        // The full-screen fade gets a CanvasGroup as mTargetCanvasGroup and an Image, and it
        // starts inactive.
        var tFade = Add<FadeUI>(tCached.StaticUICanvasRectTransform, "AllCoveredFade", true);
        tFade.mTargetCanvasGroup = tFade.gameObject.AddComponent<CanvasGroup>();
        tFade.gameObject.AddComponent<Image>();
        tFade.gameObject.SetActive(false);
        tCached.AllCoveredFadeUI = tFade;

        // The prefabs are not put under Scene, so activating Scene below does not switch them on.
        BuildPrefabs();
        tScene.SetActive(true);
    }

    #region Helpers
    static GameObject World(Transform tParent, string tName)
    {
        var tObject = new GameObject(tName);
        tObject.transform.SetParent(tParent, false);
        return tObject;
    }

    /// <summary>
    /// Unlike World, this gives the object a RectTransform; no size is set here.
    /// </summary>
    static GameObject Node(Transform tParent, string tName, float tX = 0f, float tY = 0f)
    {
        var tObject = new GameObject(tName, typeof(RectTransform));
        tObject.transform.SetParent(tParent, false);
        tObject.transform.localPosition = new Vector3(tX, tY, 0f);
        return tObject;
    }

    static T Add<T>(Transform tParent, string tName, bool tIsUI) where T : Component
    {
        return (tIsUI ? Node(tParent, tName) : World(tParent, tName)).AddComponent<T>();
    }

    /// <summary>
    /// A sprite that carries only a name; Show prints sprite names, so these names are what the
    /// text output shows for images.
    /// </summary>
    static Sprite Sprite(string tName) => new Sprite { name = tName };

    /// <summary>
    /// Numbered from 0: Sprites("Grade", 4) gives Grade_0 to Grade_3.
    /// </summary>
    static Sprite[] Sprites(string tName, int tCount)
    {
        var tSprites = new Sprite[tCount];
        for (int i = 0; i < tCount; i++)
        {
            tSprites[i] = Sprite(tName + "_" + i);
        }
        return tSprites;
    }

    static TextMeshProUGUI Text(Transform tParent, string tName, string tText = "")
    {
        var tLabel = Node(tParent, tName).AddComponent<TextMeshProUGUI>();
        tLabel.text = tText;
        return tLabel;
    }

    static Image Image(Transform tParent, string tName, Sprite tSprite = null)
    {
        var tImage = Node(tParent, tName).AddComponent<Image>();
        // Without a sprite, one named after the node is made, so the Logo image prints in Show as
        // Logo: Logo.
        tImage.sprite = tSprite ?? Sprite(tName);
        return tImage;
    }

    /// <summary>The project's Button; a press plays the button sound, a click runs the handler.</summary>
    static Button Button(Transform tParent, string tName, UnityAction tHandler, UnityAction tSound)
    {
        // onDown is replaced with a fresh UnityEvent before the sound is added, so it holds only
        // that listener; handlers are bound once, here.
        var tButton = Node(tParent, tName).AddComponent<Button>();
        tButton.onClick.AddListener(tHandler);
        tButton.onDown = new UnityEvent();
        tButton.onDown.AddListener(tSound);
        return tButton;
    }

    /// <summary>
    /// The default clip is named after the object, and each named clip is an empty clip 0.25 long,
    /// so a window gets the clips Open and Close. With no names, only the default clip exists.
    /// </summary>
    static Animation Animation(GameObject tObject, params string[] tClipNames)
    {
        var tAnimation = tObject.AddComponent<Animation>();
        tAnimation.clip = new AnimationClip { name = tObject.name };
        foreach (string tClipName in tClipNames)
        {
            tAnimation.AddClip(new AnimationClip { length = 0.25f }, tClipName);
        }
        return tAnimation;
    }

    /// <summary>
    /// The canvas spans the screen in pixels, sits 10 units in front of the camera and is scaled so
    /// that Screen.height pixels fill the camera's 2 × orthographicSize units: with size 12 and a
    /// 720 px high screen, 24 / 720 gives 1/30 of a unit per pixel.
    /// </summary>
    static RectTransform Canvas(Transform tCamera, string tName)
    {
        GameObject tCanvas = Node(tCamera, tName);
        tCanvas.AddComponent<Canvas>();
        var tRect = (RectTransform)tCanvas.transform;
        tRect.sizeDelta = new Vector2(Screen.width, Screen.height);
        tRect.localPosition = new Vector3(0f, 0f, 10f);
        float tUnitsPerPixel = tCamera.GetComponent<Camera>().orthographicSize * 2f / Screen.height;
        tRect.localScale = new Vector3(tUnitsPerPixel, tUnitsPerPixel, tUnitsPerPixel);
        return tRect;
    }

    /// <summary>A window with its Open and Close animations; the back key closes it if it may.</summary>
    static T Window<T>(Transform tCanvas, string tName, bool tIsCanCloseESC) where T : UIWindow
    {
        var tWindow = Add<T>(tCanvas, tName, true);
        tWindow.mIsCanCloseESC = tIsCanCloseESC;
        Animation(tWindow.gameObject, "Open", "Close");
        return tWindow;
    }
    #endregion

    #region Managers and map
    static void BuildSound(Transform tManagers)
    {
        // Two AudioSources on one object: the first becomes mBGMSource, the second mEffectSource.
        var tSound = Add<SoundManager>(tManagers, "SoundManager", false);
        tSound.mBGMSource = tSound.gameObject.AddComponent<AudioSource>();
        tSound.mEffectSource = tSound.gameObject.AddComponent<AudioSource>();
        // Every public field of type AudioClip gets a new clip named after the field without its
        // first letter, so a field mHit would get a clip named Hit.
        foreach (FieldInfo tField in typeof(SoundManager).GetFields())
        {
            if (tField.FieldType == typeof(AudioClip))
            {
                tField.SetValue(tSound, new AudioClip { name = tField.Name.Substring(1) });
            }
        }
    }

    /// <summary>Walls just outside the 300 x 300 field, and the score objects, which place themselves.</summary>
    static void BuildMap(Transform tInGameScene)
    {
        Transform tWalls = World(tInGameScene, "Walls").transform;
        // Each wall is 2 thick and 304 long, so along the ±150 lines the walls reach to ±152 and
        // the corners overlap.
        Wall(tWalls, "WallRight", 150f, 0f, 2f, 304f);
        Wall(tWalls, "WallLeft", -150f, 0f, 2f, 304f);
        Wall(tWalls, "WallTop", 0f, 150f, 304f, 2f);
        Wall(tWalls, "WallBottom", 0f, -150f, 304f, 2f);

        Transform tScoreObjects = World(tInGameScene, "ScoreObjects").transform;
        for (int i = 0; i < mScoreObjectCount; i++)
        {
            // Each score object gets the ScoreObject tag, a SpriteRenderer and a circle collider
            // of radius 1.5; its position stays at its parent's origin here.
            var tScoreObject = Add<ScoreObjectControl>(tScoreObjects, "ScoreObject_" + i, false);
            tScoreObject.gameObject.tag = "ScoreObject";
            tScoreObject.mSprite = tScoreObject.gameObject.AddComponent<SpriteRenderer>();
            var tCollider = tScoreObject.gameObject.AddComponent<CircleCollider2D>();
            tCollider.radius = 1.5f;
            tScoreObject.mCollider = tCollider;
        }
    }

    static void Wall(Transform tWalls, string tName, float tX, float tY, float tWidth, float tHeight)
    {
        // Each wall is tagged Wall and has only a box collider of the given size.
        GameObject tWall = World(tWalls, tName);
        tWall.tag = "Wall";
        tWall.transform.localPosition = new Vector3(tX, tY, 0f);
        tWall.AddComponent<BoxCollider2D>().size = new Vector2(tWidth, tHeight);
    }

    /// <summary>
    /// Plane sprites go to index type × 4 + grade: Hayate, type 2, at grade 3 lands at 2 × 4 + 3 =
    /// 11, in both the user and the AI arrays.
    /// </summary>
    static void SetSprites(CachedManager tCached)
    {
        for (int i = 0; i < 6; i++)
        {
            for (int tGrade = 0; tGrade < 4; tGrade++)
            {
                tCached.mUserFlight_Sprite[i * 4 + tGrade] = Sprite(mPlaneNames[i] + "_" + tGrade);
                tCached.mAIFlight_Sprite[i * 4 + tGrade] = Sprite(mPlaneNames[i] + "_AI_" + tGrade);
            }
            tCached.mUserSkill_Sprite[i] = Sprite("Skill_" + mSkillNames[i]);
            tCached.mUserSkill_UnActive_Sprite[i] = Sprite("Skill_" + mSkillNames[i] + "_Off");
            tCached.mMainSkillName[i] = mSkillNames[i];
        }
        // Only the first entry of each bullet sprite array is set.
        tCached.mUserBullet_Sprite[0] = Sprite("UserBullet");
        tCached.mAIBullet_Sprite[0] = Sprite("AIBullet");
        // These three arrays are replaced whole rather than filled in place.
        tCached.mFlightGrade_Sprite = Sprites("Grade", 4);
        tCached.mScoreObject_Sprite = new[] { Sprite("Crate"), Sprite("Barrel"), Sprite("Balloon"), Sprite("Tower"), Sprite("Airship") };
        tCached.mFlight_RankIcon = new[] { Sprite("RankIcon_First"), Sprite("RankIcon_Killer") };
    }
    #endregion

    #region Windows
    static GameObject BuildIntro(Transform tCanvas)
    {
        // The intro is a UI object with a CanvasGroup and its Logo image as mBlindImg; its
        // GameObject is returned so InGame and Main can both keep it as mUIIntro.
        var tIntro = Add<UIWindowIntro>(tCanvas, "Intro", true);
        tIntro.gameObject.AddComponent<CanvasGroup>();
        tIntro.mBlindImg = Image(tIntro.transform, "Logo");
        return tIntro.gameObject;
    }

    static UIWindowInGame BuildInGame(Transform tCanvas, CachedManager tCached, GameManager tGameManager, GameObject tIntro)
    {
        var tWindow = Window<UIWindowInGame>(tCanvas, "InGame", false);
        Transform tRoot = tWindow.transform;
        UnityAction tSound = tGameManager.Btn_SoundPlay;
        tWindow.mUIIntro = tIntro;

        // The joystick is a 200 square at (-480, -200) with its Knob image, mirrored by the skill
        // button at (480, -200); BuildMain puts its left and right control spots at these same two
        // places.
        var tJoystick = Node(tRoot, "Joystick", -480f, -200f).AddComponent<JoystickController>();
        ((RectTransform)tJoystick.transform).sizeDelta = new Vector2(200f, 200f);
        tJoystick.joystickImageRectTransform = (RectTransform)Image(tJoystick.transform, "Knob").transform;
        tCached.mJoystickController = tJoystick;

        var tSkillButton = Button(tRoot, "Btn_Skill", tWindow.Btn_Skill, tSound);
        tSkillButton.transform.localPosition = new Vector3(480f, -200f, 0f);
        // The skill button holds three images: the active icon, the inactive icon and the cooldown
        // image.
        tCached.mSkillBtn_Img = Image(tSkillButton.transform, "SkillImage");
        tCached.mSkillBtn_Img_UnActive = Image(tSkillButton.transform, "SkillImage_Off");
        tCached.mSkillBtn_CoolImg = Image(tSkillButton.transform, "SkillCoolTime");

        tCached.mpMiniMap = Image(tRoot, "MiniMap").gameObject;
        // The exp frame sits 320 above the centre, with its gauge and two level texts inside it.
        tCached.mExpFrame = Node(tRoot, "ExpFrame", 0f, 320f);
        tCached.mUserExp_Gauge = Image(tCached.mExpFrame.transform, "ExpGauge");
        tCached.mUserLevel_Text = Text(tCached.mExpFrame.transform, "Level");
        tCached.mUserLevel_ShadowText = Text(tCached.mExpFrame.transform, "LevelShadow");
        tCached.mUserSkillPoint_Text = Text(tRoot, "SkillPoint");

        tCached.mSkillUP_Menu = Node(tRoot, "SkillUpMenu", 35f, 130f);
        tCached.mSkillUp_OpenAni = Animation(tCached.mSkillUP_Menu);
        // GameManager must have public parameterless methods SkillUP_Btn_0 to SkillUP_Btn_7; each
        // one is bound to this GameManager as the click handler of the button named from
        // mSkillUpNames, whose Gauge image goes to mUserSkill_Gauge[i].
        for (int i = 0; i < 8; i++)
        {
            MethodInfo tHandler = typeof(GameManager).GetMethod("SkillUP_Btn_" + i);
            var tSkillUp = Button(tCached.mSkillUP_Menu.transform, "SkillUp_" + mSkillUpNames[i], (UnityAction)tHandler.CreateDelegate(typeof(UnityAction), tGameManager), tSound);
            tCached.mUserSkill_Gauge[i] = Image(tSkillUp.transform, "Gauge");
        }
        tCached.mSkillUP_Menu.SetActive(false);

        tCached.mRankingBtn = Button(tRoot, "Btn_Ranking", tWindow.Btn_RankClose, tSound).gameObject;
        tWindow.mRankObject = Node(tRoot, "Ranking", 500f, 250f);
        // Five rows, 30 apart, going down from the Ranking node at (500, 250): Rank_3 sits at
        // local y -60.
        for (int i = 0; i < 5; i++)
        {
            Transform tRow = Node(tWindow.mRankObject.transform, "Rank_" + (i + 1), 0f, -30f * i).transform;
            tCached.mRanking_MyFrame[i] = Image(tRow, "MyFrame").gameObject;
            tCached.mRanking_FlightImg[i] = Image(tRow, "Flight");
            tCached.mRanking_NickName[i] = Text(tRow, "NickName");
            tCached.mRanking_Score[i] = Text(tRow, "Score");
            tCached.mRanking_Gauge[i] = Image(tRow, "Gauge");
        }
        // GetChild(4) is Rank_5, because the five rows are the ranking node's only children, added
        // in order; only that row gets a Number text, preset to 5.
        tCached.mRanking_5_Number = Text(tWindow.mRankObject.transform.GetChild(4), "Number", "5");

        // The kill banner has an Animator and a nickname text and starts hidden.
        tCached.mKilledAniObject = Node(tRoot, "Killed", 0f, 150f);
        tCached.mKilledAnimator = tCached.mKilledAniObject.AddComponent<Animator>();
        tCached.mKilledNickName = Text(tCached.mKilledAniObject.transform, "KilledNickName");
        tCached.mKilledAniObject.SetActive(false);
        return tWindow;
    }

    static UIWindowMain BuildMain(Transform tCanvas, CachedManager tCached, GameManager tGameManager, UIWindowInGame tInGame, GameObject tIntro, FreeCoinTimerManager tFreeCoinTimer)
    {
        var tWindow = Window<UIWindowMain>(tCanvas, "Main", false);
        Transform tRoot = tWindow.transform;
        UnityAction tSound = tGameManager.Btn_SoundPlay;
        tWindow.mUIIntro = tIntro;

        Transform tInGameRoot = tInGame.transform;
        // Main gets InGame's joystick and the skill button, which is SkillImage's parent, plus two
        // spots under InGame's root at (-480, -200) and (480, -200); the skill button uses the
        // same two spots as the joystick.
        tWindow.mJoystick_Transform = (RectTransform)tCached.mJoystickController.transform;
        tWindow.mSkill_Transform = (RectTransform)tCached.mSkillBtn_Img.transform.parent;
        tWindow.mJoystick_LeftTransPos = (RectTransform)Node(tInGameRoot, "LeftControlPos", -480f, -200f).transform;
        tWindow.mJoystick_RightTransPos = (RectTransform)Node(tInGameRoot, "RightControlPos", 480f, -200f).transform;
        tWindow.mSkill_LeftTransPos = tWindow.mJoystick_LeftTransPos;
        tWindow.mSkill_RightTransPos = tWindow.mJoystick_RightTransPos;

        tWindow.mUserCoin_Text = Text(tRoot, "Coin");
        // The main screen's flight image, skill image and skill name go to CachedManager rather
        // than to the window.
        tCached.mMainFlight_Image = Image(tRoot, "FlightImage");
        tCached.mMainSkill_Image = Image(tRoot, "SkillImage");
        tCached.mMainSkillName_Text = Text(tRoot, "SkillName");
        for (int i = 0; i < 6; i++)
        {
            // One bullet preview for each plane, in mPlaneNames order.
            tCached.mMainFlight_Bullet[i] = Image(tRoot, "BulletPreview_" + mPlaneNames[i]).gameObject;
        }

        // The field's text component is a child Text. At end of edit, SetUser_NickName receives
        // that component rather than the typed string, and Set_NickName_End runs after it, in the
        // order the listeners were added.
        var tInput = Node(tRoot, "NickName").AddComponent<TMP_InputField>();
        tInput.textComponent = Text(tInput.transform, "Text");
        tInput.onEndEdit.AddListener(tText => tGameManager.SetUser_NickName(tInput.textComponent));
        tInput.onEndEdit.AddListener(tText => tWindow.Set_NickName_End());
        tWindow.mInputField = tInput;

        tWindow.mOpenEffect_Ani = Animation(Node(tRoot, "OpenEffect"));
        tWindow.mArrowEffect_Ani = Animation(Node(tRoot, "ArrowEffect"));

        // The lock panel covers three ways to unlock, by index: 0 by total score, 1 by coin, 2 by
        // purchase, with mLockImg_1_Price holding the text for each at the same index.
        tCached.mMainLockFlight = Node(tRoot, "Lock");
        Transform tLock = tCached.mMainLockFlight.transform;
        tWindow.mLockImg_0 = Image(tLock, "LockImage").gameObject;
        Transform tByScore = Node(tLock, "UnlockByScore").transform;
        tWindow.mLockImg_1[0] = tByScore.gameObject;
        // mLockScore_Lang holds the KR condition at 0 and the EN one at 1; the Progress node with
        // its Score text and the Reached text are entries 0 and 1 of mLockScore_TextObject.
        tWindow.mLockScore_Lang[0] = Text(tByScore, "Condition_KR", "총 점수 5000점 달성 시 획득").gameObject;
        tWindow.mLockScore_Lang[1] = Text(tByScore, "Condition_EN", "Reach a total score of 5000").gameObject;
        tWindow.mLockScore_TextObject[0] = Node(tByScore, "Progress");
        tWindow.mLockImg_1_Price[0] = Text(tWindow.mLockScore_TextObject[0].transform, "Score");
        tWindow.mLockScore_TextObject[1] = Text(tByScore, "Reached", "OK!").gameObject;
        tWindow.mLockImg_1[1] = Node(tLock, "UnlockByCoin");
        tWindow.mLockImg_1_Price[1] = Text(tWindow.mLockImg_1[1].transform, "Price");
        tWindow.mLockImg_1[2] = Node(tLock, "UnlockByPurchase");
        tWindow.mLockImg_1_Price[2] = Text(tWindow.mLockImg_1[2].transform, "Price");
        tWindow.mLockImg_2 = Button(tLock, "Btn_FlightOpen", tWindow.Btn_FlightOpen, tSound).gameObject;
        var tArrow = Node(tLock, "Main_MoveLockArrow").AddComponent<Main_MoveLockArrow>();
        tArrow.mImage = tArrow.gameObject.AddComponent<Image>();
        tCached.mMainTrialAd_Icon = Image(tRoot, "TrialAdIcon").gameObject;

        // One button object is shared by the window, CachedManager and FreeCoinTimerManager, which
        // also gets the timer node and its Time text.
        tWindow.mFreeCoin_Btn = Button(tRoot, "Btn_FreeCoin", tWindow.Btn_FreeCoin, tSound).gameObject;
        tCached.mMainFreeCoin_Btn = tWindow.mFreeCoin_Btn;
        tFreeCoinTimer.mFreeCoinBtn_Object = tWindow.mFreeCoin_Btn;
        tFreeCoinTimer.mFreeCoinTimer_Object = Node(tRoot, "FreeCoinTimer");
        tFreeCoinTimer.mFreeCoinTimer_Txt = Text(tFreeCoinTimer.mFreeCoinTimer_Object.transform, "Time");
        // The coin effect has its own Image and eight frames, and it starts hidden.
        tWindow.mCoinGetEffect = Node(tRoot, "CoinGetEffect");
        tWindow.mCoinGetEffect_Img = tWindow.mCoinGetEffect.AddComponent<Image>();
        tWindow.mCoinEffect_Sprite = Sprites("CoinEffect", 8);
        tWindow.mCoinGetEffect.SetActive(false);

        tCached.mMainLeftChange_Btn = Button(tRoot, "Btn_LeftChange", tWindow.Btn_LeftChange, tSound).gameObject;
        // A click command names this button Btn_RightChage.
        tCached.mMainRightChage_Btn = Button(tRoot, "Btn_RightChage", tWindow.Btn_RightChage, tSound).gameObject;
        Button(tRoot, "Btn_GameStart", tWindow.Btn_GameStart, tSound);
        Button(tRoot, "Btn_NickNameDice", tWindow.Btn_NickNameDice, tSound);
        Button(tRoot, "Btn_PlusGold", tWindow.Btn_PlusGold, tSound);
        Button(tRoot, "Btn_Option", tWindow.Btn_Option, tSound);
        Button(tRoot, "Btn_Share", tWindow.Btn_Share, tSound);
        Button(tRoot, "Btn_Achieve", tWindow.Btn_Achieve, tSound);
        Button(tRoot, "Btn_LeaderBoard", tWindow.Btn_LeaderBoard, tSound);
        Button(tRoot, "Btn_MoreGame", tWindow.Btn_MoreGame, tSound);
        // These lambdas look up UIWindowHelp.instance and UIWindowReview.instance when clicked
        // rather than now, so the two windows, which BuildDialogs builds later, exist by then.
        Button(tRoot, "Btn_Help", () => UIWindowHelp.instance.Open(), tSound);
        tCached.mMainReview_Btn = Button(tRoot, "Btn_Review", () => UIWindowReview.instance.Open(), tSound).gameObject;
        return tWindow;
    }

    /// <summary>The other eleven windows; mUIDialog gets their dialog texts in LanguageScript's order.</summary>
    static void BuildDialogs(Transform tCanvas, CachedManager tCached, GameManager tGameManager, UIWindowMain tMain)
    {
        UnityAction tSound = tGameManager.Btn_SoundPlay;

        var tResult = Window<UIWindowResult>(tCanvas, "Result", false);
        Transform tRoot = tResult.transform;
        tResult.mResult_UserCoinText = Text(tRoot, "Coin");
        tResult.mFlight_Img = Image(tRoot, "FlightImage");
        tResult.mFlightSkill_Img = Image(tRoot, "SkillImage");
        tResult.mFlightSkill_Text = Text(tRoot, "SkillName");
        tCached.mResult_KiledByName_Text = Text(tRoot, "KilledBy");
        tCached.mResult_Score_Text = Text(tRoot, "Score");
        tCached.mResult_Kill_Text = Text(tRoot, "Kill");
        tCached.mResult_Level_Text = Text(tRoot, "Level");
        tCached.mResult_Coin_Text = Text(tRoot, "RoundCoin");
        tResult.mUser_BestScore_Img = Image(tRoot, "BestScoreBadge");
        tResult.mUser_BestKill_Img = Image(tRoot, "BestKillBadge");
        tResult.mUser_Bonus_Img = Image(tRoot, "BonusBadge");
        // The bonus-ad button is kept as an object and the exit button as a RectTransform on the
        // window.
        tResult.mCoinAd_Btn = Button(tRoot, "Btn_CoinBonusAd", tResult.Btn_CoinBonusAd, tSound).gameObject;
        tResult.mResult_ExitBtn_Trans = (RectTransform)Button(tRoot, "Btn_Exit", tResult.GoToMainScene, tSound).transform;
        Button(tRoot, "Btn_OpenCoinShop", tResult.Btn_OpenCoinShop, tSound);

        var tContinue = Window<UIWindowContinueMsg>(tCanvas, "ContinueMsg", false);
        tRoot = tContinue.transform;
        TextMeshProUGUI tContinueMessage = Text(tRoot, "Message");
        tContinue.mContinueCost_Text = Text(tRoot, "Cost");
        tContinue.mContinue_UserCoinText = Text(tRoot, "Coin");
        tContinue.mContinueGuage_Img = Image(tRoot, "Gauge");
        Button(tRoot, "Btn_DoContinue_Coin", tContinue.Btn_DoContinue_Coin, tSound);
        Button(tRoot, "Btn_CancleContinue", tContinue.Btn_CancleContinue, tSound);
        Button(tRoot, "Btn_OpenCoinShop", tContinue.Btn_OpenCoinShop, tSound);

        var tShop = Window<UIWindowCoinShop>(tCanvas, "CoinShop", true);
        tRoot = tShop.transform;
        tShop.mCoinShop_UserCoinText = Text(tRoot, "Coin");
        // Each purchase button is named after its handler's method, such as Btn_PurchaseCoin_500,
        // and mCoinShop_PriceText[i] follows this same order.
        UnityAction[] tPurchases = { tShop.Btn_PurchaseCoin_500, tShop.Btn_PurchaseCoin_1100, tShop.Btn_PurchaseCoin_1725, tShop.Btn_PurchaseCoin_3000, tShop.Btn_PurchaseCoin_6500, tShop.Btn_PurchaseCoin_11250 };
        for (int i = 0; i < 6; i++)
        {
            var tBuy = Button(tRoot, tPurchases[i].Method.Name, tPurchases[i], tSound);
            tShop.mCoinShop_PriceText[i] = Text(tBuy.transform, "Price");
        }
        // Btn_Close appears in several windows, so when more than one of them is on screen a click
        // command must name the window too, as in CoinShop/Btn_Close.
        Button(tRoot, "Btn_Close", () => tShop.Close(), tSound);

        var tOption = Window<UIWindowOption>(tCanvas, "Option", true);
        tRoot = tOption.transform;
        // Each option button gets its check image as a child; Btn_Control gets two, one for the
        // left control side and one for the right.
        tOption.mSound_CheckImg = Image(Button(tRoot, "Btn_Sound", tOption.Btn_Sound, tSound).transform, "Check");
        Transform tControl = Button(tRoot, "Btn_Control", tOption.Btn_Control, tSound).transform;
        tOption.mControl_LeftCheckImg = Image(tControl, "Check_Left");
        tOption.mControl_RightCheckImg = Image(tControl, "Check_Right");
        tOption.mMiniMap_CheckImg = Image(Button(tRoot, "Btn_MiniMap", tOption.Btn_MiniMap, tSound).transform, "Check");
        tOption.mGoogleLogin_Img = Image(Button(tRoot, "Btn_GoogleLogin", tOption.Btn_GoogleLogin, tSound).transform, "SignInPrompt");
        Button(tRoot, "Btn_Close", () => tOption.Close(), tSound);

        var tFreeCoin = Window<UIWindowFreeCoin>(tCanvas, "FreeCoin", true);
        tRoot = tFreeCoin.transform;
        // Two panels by index, 0 Offer and 1 Rewarded, each with its own Btn_GetCoin; the reward
        // texts 50 and 100 are fixed here.
        tFreeCoin.mFreeCoinWindow[0] = Node(tRoot, "Offer");
        Text(tFreeCoin.mFreeCoinWindow[0].transform, "Reward", "50");
        Button(tFreeCoin.mFreeCoinWindow[0].transform, "Btn_GetCoin", tFreeCoin.Btn_GetCoin, tSound);
        Button(tFreeCoin.mFreeCoinWindow[0].transform, "Btn_PlayRewardAD", tFreeCoin.Btn_PlayRewardAD, tSound);
        tFreeCoin.mFreeCoinWindow[1] = Node(tRoot, "Rewarded");
        Text(tFreeCoin.mFreeCoinWindow[1].transform, "Reward", "100");
        Button(tFreeCoin.mFreeCoinWindow[1].transform, "Btn_GetCoin", tFreeCoin.Btn_GetCoin, tSound);

        var tExit = Window<UIWindowExit>(tCanvas, "Exit", true);
        tRoot = tExit.transform;
        TextMeshProUGUI tExitMessage = Text(tRoot, "Message");
        Button(tRoot, "Btn_GameExit", tExit.Btn_GameExit, tSound);
        Button(tRoot, "Btn_MoreGame", tExit.Btn_MoreGame, tSound);
        Button(tRoot, "Btn_WindowClose", tExit.Btn_WindowClose, tSound);

        var tReview = Window<UIWindowReview>(tCanvas, "Review", true);
        tRoot = tReview.transform;
        // The Ask panel (0) and the Thanks panel (1) each hold a message text that goes into
        // mUIDialog.
        tReview.mReview_Window_0 = Node(tRoot, "Ask");
        tReview.mReviewText_0 = Text(tReview.mReview_Window_0.transform, "Message");
        Button(tReview.mReview_Window_0.transform, "Btn_GoToReview", tReview.Btn_GoToReview, tSound);
        // Cancel runs Cancle_Review and then closes the window.
        Button(tReview.mReview_Window_0.transform, "Btn_Cancel", () =>
        {
            tReview.Cancle_Review();
            tReview.Close();
        }, tSound);
        tReview.mReview_Window_1 = Node(tRoot, "Thanks");
        tReview.mReviewText_1 = Text(tReview.mReview_Window_1.transform, "Message");
        Button(tReview.mReview_Window_1.transform, "Btn_Close", () => tReview.Close(), tSound);

        var tGiveUp = Window<UIWindowGiveUp>(tCanvas, "GiveUp", true);
        TextMeshProUGUI tGiveUpMessage = Text(tGiveUp.transform, "Message");
        Button(tGiveUp.transform, "DoGiveUp_Btn", tGiveUp.DoGiveUp_Btn, tSound);
        Button(tGiveUp.transform, "Btn_Cancel", () => tGiveUp.Close(), tSound);

        var tHelp = Window<UIWindowHelp>(tCanvas, "Help", true);
        // Help holds one fixed HowToPlay text and a close button.
        Text(tHelp.transform, "HowToPlay", "Steer with the joystick; your plane fires by itself. Shoot planes and objects for exp, take coins, spend skill points, and use your special skill.");
        Button(tHelp.transform, "Btn_Close", () => tHelp.Close(), tSound);

        var tTrial = Window<UIWindowTrialQuestion>(tCanvas, "TrialQuestion", true);
        TextMeshProUGUI tTrialMessage = Text(tTrial.transform, "Message");
        Button(tTrial.transform, "Btn_WatchAd", tTrial.Btn_WatchAd, tSound);
        Button(tTrial.transform, "Btn_Close", () => tTrial.Close(), tSound);

        // Loading has only its fixed message and no buttons.
        var tLoading = Window<UIWindowLoading>(tCanvas, "Loading", false);
        Text(tLoading.transform, "Message", "Loading...");

        // Every coin display, from Main, CoinShop, Result and ContinueMsg, is gathered in
        // CachedManager in that order.
        tCached.mUserCoin_Text = new[] { tMain.mUserCoin_Text, tShop.mCoinShop_UserCoinText, tResult.mResult_UserCoinText, tContinue.mContinue_UserCoinText };
        // This list fixes each message's index: 0 Exit, 1 and 2 the two Review texts, 3
        // TrialQuestion, 4 GiveUp, 5 ContinueMsg.
        tCached.mUIDialog = new[] { tExitMessage, tReview.mReviewText_0, tReview.mReviewText_1, tTrialMessage, tGiveUpMessage, tContinueMessage };
    }
    #endregion

    #region Prefabs
    static void BuildPrefabs()
    {
        // Twelve plane prefabs, one user and one AI for each type, named like @FlightUser_Support
        // and @FlightAI_Support for type 2.
        for (int i = 0; i < 6; i++)
        {
            BuildFlight<Flight_User>("@FlightUser_" + mPrefabTypes[i], i);
            BuildFlight<Flight_AI>("@FlightAI_" + mPrefabTypes[i], i);
        }

        // The bullet is tagged Bullet with a collider of radius 0.3; the laser bullet below gets
        // no tag, a child Effect renderer and four effect sprites; the coin is tagged Coin, with a
        // collider of radius 0.6 and an Animation holding only its default clip.
        var tBullet = new GameObject("@Bullet").AddComponent<BulletControl>();
        tBullet.gameObject.tag = "Bullet";
        tBullet.mpSprite = tBullet.gameObject.AddComponent<SpriteRenderer>();
        tBullet.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
        Resources.Register("@Bullet", tBullet.gameObject);

        var tLaser = new GameObject("@LaserBullet").AddComponent<LaserBulletControl>();
        tLaser.mpSprite = tLaser.gameObject.AddComponent<SpriteRenderer>();
        tLaser.mEffectImg = World(tLaser.transform, "Effect").AddComponent<SpriteRenderer>();
        tLaser.mEffect_Sprite.AddRange(Sprites("LaserEffect", 4));
        tLaser.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
        Resources.Register("@LaserBullet", tLaser.gameObject);

        var tCoin = new GameObject("@CoinObject").AddComponent<CoinObjectControl>();
        tCoin.gameObject.tag = "Coin";
        tCoin.mSprite = tCoin.gameObject.AddComponent<SpriteRenderer>();
        tCoin.mCollider = tCoin.gameObject.AddComponent<CircleCollider2D>();
        tCoin.mCollider.radius = 0.6f;
        tCoin.mGetCoin_Ani = Animation(tCoin.gameObject);
        Resources.Register("@CoinObject", tCoin.gameObject);
    }

    static Transform Point(Transform tParent, string tName, float tX, float tY)
    {
        Transform tPoint = World(tParent, tName).transform;
        tPoint.localPosition = new Vector3(tX, tY, 0f);
        return tPoint;
    }

    /// <summary>
    /// A plane: the body collider with its crash check, the turning part with its fire points, the
    /// profile over it with the HP gauge, the upgrade and skill effects, and what its type's
    /// special skill needs. The animator's clip events end the hit and death animations.
    /// </summary>
    static void BuildFlight<T>(string tPrefabName, int tType) where T : FlightObjectControl
    {
        var tObject = new GameObject(tPrefabName);
        // The prefab stays inactive, so the components added below do not start while it is being
        // wired.
        tObject.SetActive(false);
        Transform tRoot = tObject.transform;
        T tFlight = tObject.AddComponent<T>();
        tObject.AddComponent<Rigidbody2D>();
        tFlight.mObjectAnimator = tObject.AddComponent<Animator>();
        tFlight.mObjectAnimator.AddClipEvent("DoDestroy", "Dead_To_ReStart");
        tFlight.mObjectAnimator.AddClipEvent("DoHitAni", "DoEndHitAni");

        // The body collider, radius 1, is tagged Flight, and its FlightCrashCheck points back to
        // this plane.
        GameObject tBody = World(tRoot, "Body");
        tBody.tag = "Flight";
        var tBodyCollider = tBody.AddComponent<CircleCollider2D>();
        tBodyCollider.radius = 1f;
        tBody.AddComponent<FlightCrashCheck>().mFlight = tFlight;
        tFlight.mCollider = tBodyCollider;

        Transform tFlightTrans = World(tRoot, "Flight").transform;
        tFlight.mpFlightTrans = tFlightTrans;
        tFlight.mFlight_Image = tFlightTrans.gameObject.AddComponent<SpriteRenderer>();
        // These points are children of the turning part, so they turn with it: Head and FireVector
        // sit 1 ahead, LaserFireVector 2 ahead.
        tFlight.mpFlightHeadTrans = Point(tFlightTrans, "Head", 0f, 1f);
        tFlight.mpFireVector = Point(tFlightTrans, "FireVector", 0f, 1f);
        tFlight.mpLaserFireVector = Point(tFlightTrans, "LaserFireVector", 0f, 2f);
        // Three bullet points sit 2 ahead. Types 1 and 2 use 0.15 and put the first two at x -0.15
        // and 0.15; the other types use 0.3, giving type 0 points at x 0, -0.3 and 0.3.
        float tSpread = tType == 1 || tType == 2 ? 0.15f : 0.3f;
        tFlight.mpFlightBulletDir[0] = Point(tFlightTrans, "BulletDir_0", tType == 1 || tType == 2 ? -tSpread : 0f, 2f);
        tFlight.mpFlightBulletDir[1] = Point(tFlightTrans, "BulletDir_1", tType == 1 || tType == 2 ? tSpread : -tSpread, 2f);
        tFlight.mpFlightBulletDir[2] = Point(tFlightTrans, "BulletDir_2", tSpread, 2f);
        // Two shield bullet starts, at x -0.7 and 0.7, 0.6 ahead.
        tFlight.mpShieldBulletStart[0] = Point(tFlightTrans, "ShieldBulletStart_0", -0.7f, 0.6f);
        tFlight.mpShieldBulletStart[1] = Point(tFlightTrans, "ShieldBulletStart_1", 0.7f, 0.6f);

        // The profile floats 2 above the plane and is scaled by 1/30, so an offset of 30 inside it
        // covers one world unit.
        Transform tProfile = Node(tRoot, "Profile", 0f, 2f).transform;
        tProfile.localScale = new Vector3(1f / 30f, 1f / 30f, 1f / 30f);
        tFlight.mFlight_Profile_Icon = Image(tProfile, "RankIcon");
        tFlight.mFlight_Profile_NickName = Text(tProfile, "NickName");
        tFlight.mFlight_Profile_Exp = Text(tProfile, "Exp");
        tFlight.mFlightGrade_Image = Image(tProfile, "Grade");
        // The gauge points back to its plane, and its two images are also handed to the plane
        // directly.
        var tGauge = Add<HPGaugeObject>(tProfile, "HPGauge", true);
        tGauge.mObject = tFlight;
        tGauge.mHPGaugeImage = Image(tGauge.transform, "HP");
        tGauge.mHPLerpGaugeImage = Image(tGauge.transform, "HPLerp");
        tFlight.mHPGaugeObject = tGauge.gameObject;
        tFlight.mHPControl = tGauge;
        tFlight.mHPGauge = tGauge.mHPGaugeImage;
        tFlight.mHPLerpGauge = tGauge.mHPLerpGaugeImage;

        // The upgrade effect is a UI Image under the profile, while the skill effect is a
        // SpriteRenderer on the plane root with frames named after the type's skill, such as
        // SkillEffect_LASER_0 to SkillEffect_LASER_4 for type 1. Both start hidden.
        var tUpgrade = Add<PlaySpriteEffect>(tProfile, "UpgradeEffect", true);
        tUpgrade.mImage = tUpgrade.gameObject.AddComponent<Image>();
        tUpgrade.mSprites = Sprites("UpgradeEffect", 5);
        tUpgrade.gameObject.SetActive(false);
        tFlight.mUpgrade_EffectObject = tUpgrade.gameObject;
        tFlight.mUpgrade_Effect = tUpgrade;

        var tSkill = Add<PlaySpriteRendererEffect>(tRoot, "SkillEffect", false);
        tSkill.mSpriteRenderer = tSkill.gameObject.AddComponent<SpriteRenderer>();
        tSkill.mSprites = Sprites("SkillEffect_" + mSkillNames[tType], 5);
        tSkill.gameObject.SetActive(false);
        tFlight.mSkill_EffectObject = tSkill.gameObject;
        tFlight.mSkill_Effect = tSkill;

        // Only types 2, 3 and 5 get extra parts; types 0, 1 and 4 need nothing more here.
        switch (tType)
        {
            case 2:
                var tSub = Add<SubFlightControl>(tRoot, "SubFlight", false);
                tSub.mParentFlight = tFlight;
                tSub.mParentFlight_Trans = tFlightTrans;
                tSub.mParentHeadTrans = tFlight.mpFlightHeadTrans;
                // Four hidden sub-flights, each with a SpriteRenderer; only the first one gets a
                // FireDir point, 1 ahead.
                for (int i = 0; i < 4; i++)
                {
                    tSub.mSubFlight_Trans[i] = World(tSub.transform, "SubFlight_" + i).transform;
                    tSub.mSubFlight_Trans[i].gameObject.AddComponent<SpriteRenderer>();
                    tSub.mSubFlight_Trans[i].gameObject.SetActive(false);
                }
                tSub.mSubFlight_FireDir = Point(tSub.mSubFlight_Trans[0], "FireDir", 0f, 1f);
                tFlight.mSubFlight_Skill = tSub;
                break;
            case 3:
                // The shield and its hit effect, both hidden, at indexes 0 and 1.
                tFlight.mShield_Effect[0] = World(tRoot, "Shield");
                tFlight.mShield_Effect[1] = World(tRoot, "ShieldHit");
                tFlight.mShield_Effect[0].SetActive(false);
                tFlight.mShield_Effect[1].SetActive(false);
                break;
            case 5:
                // The bomb's collider of radius 6 sits on the skill effect object, next to
                // BoomSkill, which points back to the plane.
                tSkill.gameObject.AddComponent<CircleCollider2D>().radius = 6f;
                tFlight.mBoom_Skill = tSkill.gameObject.AddComponent<BoomSkill>();
                tFlight.mBoom_Skill.mParentFlight = tFlight;
                break;
        }

        // For user planes only: the camera follows the plane root, and a collider of radius 14
        // tagged UserArea is added.
        if (tFlight is Flight_User tUser)
        {
            tUser.mCameraFollowObject = tRoot;
            tUser.mAI_ContactArea = World(tRoot, "UserArea");
            tUser.mAI_ContactArea.tag = "UserArea";
            tUser.mAI_ContactArea.AddComponent<CircleCollider2D>().radius = 14f;
        }
        // Registered while inactive, under the same name as the object.
        Resources.Register(tPrefabName, tObject);
    }
    #endregion
}
