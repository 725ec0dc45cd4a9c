/*
 * Drives the player's own flight. Each frame, Update fires when allowed, refreshes the
 * skill-button cooldown and steers from the shared joystick through ActorMoveUpdate. InitFlight
 * sets up a fresh run and Continue_InitFlight revives the flight after death; both reset the HUD
 * held by CachedManager, place the flight and camera at a random map point and call SetStat.
 * GetScore turns gains into experience and total score, levels up against StatData.LevelUp_EXP and
 * unlocks achievements, while DoDestroyAni and Dead_To_ReStart open the result window or the
 * continue prompt. Btn_UseSkill starts the cooldown and dispatches one of six skills by category.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Flight_User : FlightObjectControl
{

    public JoystickController mMoveJoystick;
    public Transform mCameraFollowObject;

    protected Vector3 mDirectionVector;
    protected Vector3 mLastDirectionVector;

    protected Vector3 mInputMoveVector;
    protected Vector3 mLastMoveVector;

    /// <summary>
    /// Cooldown overlay taken from CachedManager in InitFlight; Update writes to it, so it needs
    /// InitFlight to have run.
    /// </summary>
    protected Image mSkill_CoolTime_Img;

    /// <summary>
    /// Set once the cooldown has run out and the button is shown; Btn_UseSkill clears it.
    /// </summary>
    protected bool mIsActiveSkillBtn;

    public GameObject mAI_ContactArea;

    /// <summary>
    /// The category picks the skill icons directly, but the flight sprite index is category times
    /// four, so category 2 shows user flight sprite 8. Ally number, level, skill points, kill and
    /// coin counters and all eight skill levels restart from their initial values. The HUD shows
    /// the experience frame instead of the skill-up menu.
    /// </summary>
    public override void InitFlight(int tFlightType_Num, int tAllyNum)
    {
        GameManager.mUse_Joystick = true;

        mFlightType_Category = tFlightType_Num;
        mFlightType_Num = tFlightType_Num * 4;
        mFlight_Level = 1;

        mFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[mFlightType_Num];

        Singleton<CachedManager>.instance.mSkillBtn_Img.sprite = Singleton<CachedManager>.instance.mUserSkill_Sprite[mFlightType_Category];
        Singleton<CachedManager>.instance.mSkillBtn_Img_UnActive.sprite = Singleton<CachedManager>.instance.mUserSkill_UnActive_Sprite[mFlightType_Category];

        mSkill_CoolTime_Img = Singleton<CachedManager>.instance.mSkillBtn_CoolImg;
        Singleton<CachedManager>.instance.mSkillBtn_Img.enabled = false;

        mFlight_Profile_NickName.SetText(mObject_NickName);
        mAI_ContactArea.SetActive(true);

        mAllyNum = 0;

        mSkill_Point = 0;
        mKillCount = 0;
        mGetTotalCoin = 0;

        for (int i = 0; i < 8; i++)
        {
            mSkillLevel[i] = 0;
        }

        mIsExtra_Point = false;
        Singleton<CachedManager>.instance.mUserLevel_Text.SetText("Lv. " + mFlight_Level);
        Singleton<CachedManager>.instance.mUserLevel_ShadowText.SetText("Lv. " + mFlight_Level);
        Singleton<CachedManager>.instance.mUserSkillPoint_Text.SetText("SKILL POINT : " + mSkill_Point);
        Singleton<CachedManager>.instance.mSkillUP_Menu.SetActive(false);
        Singleton<CachedManager>.instance.mRankingBtn.SetActive(true);
        Singleton<CachedManager>.instance.mExpFrame.SetActive(true);
        // The spawn point is uniform over the map with a 2-unit margin on each side, centred on
        // the origin, so a MapSize_X of 300 gives x between -148 and 148. The camera rig is placed
        // at the same point.
        Vector2 pos = new Vector2(Random.Range(-(Singleton<StatData>.instance.MapSize_X / 2f - 2f), Singleton<StatData>.instance.MapSize_X / 2f - 2f), Random.Range(-(Singleton<StatData>.instance.MapSize_Y / 2f - 2f), Singleton<StatData>.instance.MapSize_Y / 2f - 2f));
        transform.localPosition = pos;
        Singleton<CachedManager>.instance.IngameCamera.GetComponentInParent<CameraFollowObject>().transform.localPosition = pos;
        mGetTotalExp = 0;
        mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));
        // Stats are applied before HP is filled, so mCurrentHP starts at whatever maximum SetStat
        // leaves in place.
        SetStat();

        mCurrentHP = mMaxHP;
        mHPGauge.fillAmount = (float)(mCurrentHP / mMaxHP);

        mMoveJoystick = Singleton<CachedManager>.instance.mJoystickController;
        Singleton<CameraFollowObject>.instance.mTargetTransform = mCameraFollowObject;

        // Coroutines start only when their handle is null, so calling InitFlight again does not
        // stack duplicate loops. SpawnAntiDamage is started on every call.
        if (mAttackCooltimeCheckCoroutine == null)
            mAttackCooltimeCheckCoroutine = StartCoroutine(AttackCooltimeCheckUpdate());
        if (mSkillCoolTimeCheckCoroutine == null)
            mSkillCoolTimeCheckCoroutine = StartCoroutine(SkillCoolTimeCheckUpdate());

        StartCoroutine(SpawnAntiDamage());
        if (mHP_RecoverCoroutine == null)
            DoHP_Recover();

        // The base initialisation runs last, after this class has set its own fields.
        base.InitFlight(tFlightType_Num, tAllyNum);

    }

    /// <summary>
    /// Grades 0 to 3 all assign the sprite at mFlightType_Num, and any other grade leaves the
    /// current sprite. Each skill gauge fill is 0.015 plus 0.14 per level: level 0 shows a 0.015
    /// sliver, level 3 gives 0.435 and level 7 gives 0.995.
    /// </summary>
    public override void SetStat()
    {
        base.SetStat();

        switch (mFlight_Grade)
        {
            case 0:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[mFlightType_Num];
                break;
            case 1:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[mFlightType_Num];
                break;
            case 2:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[mFlightType_Num];
                break;
            case 3:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[mFlightType_Num];
                break;


        }
        for (int i = 0; i < 8; i++)
        {
            Singleton<CachedManager>.instance.mUserSkill_Gauge[i].fillAmount = 0.015f + mSkillLevel[i] * 0.14f;
        }
    }

    public override void Continue_InitFlight()
    {

        base.Continue_InitFlight();
        GameManager.mUse_Joystick = true;
        mFlight_Profile_NickName.SetText(mObject_NickName);

        // Experience is kept at Continue_Contain_EXPRate percent using integer arithmetic, so 1234
        // at a rate of 50 becomes 617, and 1235 also becomes 617.
        mGetTotalExp = mGetTotalExp * Singleton<StatData>.instance.Continue_Contain_EXPRate / 100;
        mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));

        // Walks the 45 level thresholds and stops at the first one not reached. Each reached index
        // i means level i+1 with i skill points: with thresholds 0, 100, 300, 600 and 500
        // experience, indexes 0 to 2 pass, giving level 3 and 2 points. If even the first
        // threshold is missed, level and points keep their previous values.
        for (int i = 0; i < 45; i++)
        {
            if (mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[i])
            {
                mFlight_Level = i + 1;
                mSkill_Point = i;

                if (mSkill_Point > 0)
                    mIsExtra_Point = true;
                else
                    mIsExtra_Point = false;

                // Levels 1 to 14 give grade 0, 15 to 29 grade 1 and 30 to 44 grade 2. Level 45
                // gives grade 3 and marks max level.
                if (mFlight_Level >= 1 && mFlight_Level < 15)
                {
                    mFlight_Grade = 0;
                }
                else if (mFlight_Level >= 15 && mFlight_Level < 30)
                {
                    mFlight_Grade = 1;
                }
                else if (mFlight_Level >= 30 && mFlight_Level < 45)
                {
                    mFlight_Grade = 2;
                }
                else
                {
                    mFlight_Grade = 3;
                    mIsMaxLevel = true;

                }
            }

            else
            {
                break;
            }
        }

        // Clearing these lets the damage and crash checks act on the flight again.
        mIsDestroy = false;
        mIsAntiDamage = false;
        mIsAntiCrashDamage = false;

        mAllyNum = 0;

        SetStat();
        Vector2 pos = new Vector2(Random.Range(-(Singleton<StatData>.instance.MapSize_X / 2f - 2f), Singleton<StatData>.instance.MapSize_X / 2f - 2f), Random.Range(-(Singleton<StatData>.instance.MapSize_Y / 2f - 2f), Singleton<StatData>.instance.MapSize_Y / 2f - 2f));
        transform.localPosition = pos;
        Singleton<CachedManager>.instance.IngameCamera.GetComponentInParent<CameraFollowObject>().transform.localPosition = pos;

        mAI_ContactArea.SetActive(true);
        Singleton<CachedManager>.instance.mUserLevel_Text.SetText("Lv. " + mFlight_Level);
        Singleton<CachedManager>.instance.mUserLevel_ShadowText.SetText("Lv. " + mFlight_Level);
        Singleton<CachedManager>.instance.mUserSkillPoint_Text.SetText("SKILL POINT : " + mSkill_Point);
        // With unspent points, the skill-up menu replaces the ranking button and experience frame;
        // otherwise the normal HUD returns.
        if (mIsExtra_Point)
        {
            Singleton<CachedManager>.instance.mSkillUP_Menu.SetActive(true);
            Singleton<CachedManager>.instance.mRankingBtn.SetActive(false);
            Singleton<CachedManager>.instance.mExpFrame.SetActive(false);
        }
        else
        {
            Singleton<CachedManager>.instance.mSkillUP_Menu.SetActive(false);
            Singleton<CachedManager>.instance.mRankingBtn.SetActive(true);
            Singleton<CachedManager>.instance.mExpFrame.SetActive(true);
        }

        mCurrentHP = mMaxHP;
        // The animator and collider are restored after the flight state, then spawn protection
        // starts again.
        mObjectAnimator.SetTrigger("ReStart");
        ColliderEnable();
        StartCoroutine(SpawnAntiDamage());
    }
    /// <summary>
    /// Turns toward the last joystick direction but travels along the flight's own heading, not
    /// straight along the stick.
    /// </summary>
    public void ActorMoveUpdate()
    {

        mDirectionVector = Vector3.right * mMoveJoystick.currentDirection.x + Vector3.up * mMoveJoystick.currentDirection.y;


        // A centred stick leaves mLastDirectionVector unchanged, so the flight keeps turning
        // toward the last direction pushed.
        if (mDirectionVector != Vector3.zero)
            mLastDirectionVector = mDirectionVector.normalized;







        // Movement follows the line from the body to the head transform, so travel goes where the
        // nose points. When the two positions coincide, nothing below runs.
        mInputMoveVector = mpFlightHeadTrans.position - mpFlightTrans.position;
        mLastMoveVector = mInputMoveVector.normalized;


        if (mInputMoveVector != Vector3.zero)
        {
            // Each frame, rotation eases toward the stick direction by mTurnSpeed times the game
            // delta. During a dash, turning is skipped and the stored direction is overwritten
            // with the current heading, so the stick cannot steer.
            if (!mIsDash)
                mpFlightTrans.rotation = Quaternion.Slerp(mpFlightTrans.rotation, Quaternion.LookRotation(Vector3.forward, mLastDirectionVector), mTurnSpeed * GameManager.mGameDeltaTime);
            else
                mLastDirectionVector = mInputMoveVector;

            // Keeps the flight within ±148.5 on each axis by snapping it back to the edge and
            // zeroing any outward movement component. At x = 148.5, a heading of (0.6, 0.8)
            // becomes (0, 0.8), and the flight slides along the edge.
            if (CachedTransform.position.x >= 148.5f)
            {
                CachedTransform.position = new Vector2(148.5f, CachedTransform.position.y);

                if (mLastMoveVector.x >= 0)
                    mLastMoveVector.x = 0;
            }
            else if (CachedTransform.position.x <= -148.5f)
            {
                CachedTransform.position = new Vector2(-148.5f, CachedTransform.position.y);

                if (mLastMoveVector.x <= 0)
                    mLastMoveVector.x = 0;
            }

            if (CachedTransform.position.y >= 148.5f)
            {
                CachedTransform.position = new Vector2(CachedTransform.position.x, 148.5f);

                if (mLastMoveVector.y >= 0)
                    mLastMoveVector.y = 0;
            }
            else if (CachedTransform.position.y <= -148.5f)
            {
                CachedTransform.position = new Vector2(CachedTransform.position.x, -148.5f);

                if (mLastMoveVector.y <= 0)
                    mLastMoveVector.y = 0;
            }

            // The step is mMaxMoveSpeed times the game delta, shorter when a component was zeroed
            // at the border.
            CachedTransform.Translate(mLastMoveVector * mMaxMoveSpeed * GameManager.mGameDeltaTime, Space.Self);

        }



    }

    /// <summary>
    /// Per-frame loop; does nothing while destroyed.
    /// </summary>
    void Update()
    {

        if (!mIsDestroy)
        {
            // Fires on every frame that mIsCanAttack is set.
            if (mIsCanAttack)
            {
                DoFireAttack();
            }
            if (!mIsActiveSkillBtn)
            {

                // The overlay fill is the elapsed share of the cooldown, so with mSpecialCoolTime
                // 10 and 4 seconds left it shows 0.6. Once the timer reaches zero, the overlay
                // fills and the button image is enabled. This block then stops running until
                // Btn_UseSkill clears mIsActiveSkillBtn.
                mSkill_CoolTime_Img.fillAmount = 1 - (mCurrentSkillCoolTimer / mSpecialCoolTime);
                if (mCurrentSkillCoolTimer <= 0)
                {
                    mSkill_CoolTime_Img.fillAmount = 1;
                    mIsActiveSkillBtn = true;
                    Singleton<CachedManager>.instance.mSkillBtn_Img.enabled = true;
                }
            }
            // The joystick is assigned in InitFlight, so movement waits until then.
            if (mMoveJoystick != null)
            {

                ActorMoveUpdate();

            }
        }
    }
    /// <summary>
    /// Adds the gain to experience and to the saved total score. It then levels up at most once per
    /// call, checking against LevelUp_EXP[mFlight_Level], the threshold for the next level.
    /// </summary>
    public override void GetScore(int tExp, bool tIsFlight, string tName = null)
    {
        if (!mIsDestroy)
        {
            // With tIsFlight set, the gain counts as a kill: the banner and sound play and both
            // kill counters rise. Only half the value, truncated, becomes experience while the
            // full value goes to total score, so 70 gives 35 experience.
            if (tIsFlight)
            {
                KilledAnimation(tName);
                Singleton<SoundManager>.instance.Effect_Destroy_EnemyFlight();
                mKillCount++;
                GameManager.mUser_TotalKill++;

                if (GameManager.mIsGoogleLogin)
                {
                    // Achievements unlock only when the saved kill total equals one of these exact
                    // milestones.
                    if (GameManager.mUser_TotalKill == 1)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_1");
                    else if (GameManager.mUser_TotalKill == 25)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_25");
                    else if (GameManager.mUser_TotalKill == 50)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_50");
                    else if (GameManager.mUser_TotalKill == 100)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_100");
                    else if (GameManager.mUser_TotalKill == 250)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_250");
                    else if (GameManager.mUser_TotalKill == 500)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_500");
                    else if (GameManager.mUser_TotalKill == 1000)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_1000");
                    else if (GameManager.mUser_TotalKill == 1500)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_1500");
                    else if (GameManager.mUser_TotalKill == 3000)
                        Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_KILL_3000");
                }

                // The kill total is saved on every kill, signed in or not.
                GameManager.SaveData_TotalKill();
                mGetTotalExp += (int)(tExp * 0.5f);
                GameManager.mUser_TotalScore += tExp;
            }
            else
            {
                mGetTotalExp += tExp;
                GameManager.mUser_TotalScore += tExp;
            }

            GameManager.SaveData_TotalScore();
            mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));

            // Once max level is reached, no more levels, points or gauge updates happen, though
            // experience and score still grow.
            if (!mIsMaxLevel)
            {
                if (mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level])
                {
                    mFlight_Level += 1;
                    mSkill_Point += 1;

                    // Level 45 is the cap, matching the 45 thresholds walked in
                    // Continue_InitFlight.
                    if (mFlight_Level == 45)
                    {
                        mIsMaxLevel = true;
                    }

                    SetStat();

                    // Grade achievements use the same level bands as Continue_InitFlight, one for
                    // each category 0 to 5. Each level-up within a band calls the same achievement
                    // again.
                    if (GameManager.mIsGoogleLogin)
                    {
                        if (mFlight_Level >= 15 && mFlight_Level < 30)
                        {
                            switch (mFlightType_Category)
                            {
                                case 0:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE0");
                                    break;
                                case 1:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE1");
                                    break;
                                case 2:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE2");
                                    break;
                                case 3:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE3");
                                    break;
                                case 4:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE4");
                                    break;
                                case 5:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE1_TYPE5");
                                    break;
                            }
                        }
                        else if (mFlight_Level >= 30 && mFlight_Level < 45)
                        {
                            switch (mFlightType_Category)
                            {
                                case 0:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE0");
                                    break;
                                case 1:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE1");
                                    break;
                                case 2:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE2");
                                    break;
                                case 3:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE3");
                                    break;
                                case 4:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE4");
                                    break;
                                case 5:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE2_TYPE5");
                                    break;
                            }
                        }
                        else if (mFlight_Level >= 45)
                        {
                            switch (mFlightType_Category)
                            {
                                case 0:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE0");
                                    break;
                                case 1:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE1");
                                    break;
                                case 2:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE2");
                                    break;
                                case 3:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE3");
                                    break;
                                case 4:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE4");
                                    break;
                                case 5:
                                    Singleton<GoogleManager>.instance.Active_Achievements("ACHIEVEMENT_GRADE3_TYPE5");
                                    break;
                            }
                        }
                    }


                    Singleton<CachedManager>.instance.mUserLevel_Text.SetText("Lv. " + mFlight_Level);
                    Singleton<CachedManager>.instance.mUserLevel_ShadowText.SetText("Lv. " + mFlight_Level);
                    Singleton<CachedManager>.instance.mUserSkillPoint_Text.SetText("SKILL POINT : " + mSkill_Point);
                    // The skill-up menu and its opening animation appear only when the flight goes
                    // from no spare points to having some. The ranking button and experience frame
                    // are hidden on every level-up.
                    if (!mIsExtra_Point)
                    {
                        mIsExtra_Point = true;
                        Singleton<CachedManager>.instance.mSkillUP_Menu.SetActive(true);
                        Singleton<CachedManager>.instance.mSkillUp_OpenAni.Play();
                    }
                    Singleton<CachedManager>.instance.mRankingBtn.SetActive(false);
                    Singleton<CachedManager>.instance.mExpFrame.SetActive(false);
                    if (mFlight_Level == 45)
                    {
                        Singleton<CachedManager>.instance.mUserExp_Gauge.fillAmount = 1;
                    }
                    else
                    {
                        // The gauge shows progress within the new level: thresholds 300 and 600
                        // with 450 experience give 0.5. If experience still passes the next
                        // threshold, GetScore(0, false) runs again, adding nothing but taking one
                        // more level, so a large gain climbs level by level.
                        Singleton<CachedManager>.instance.mUserExp_Gauge.fillAmount = (mGetTotalExp - (Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level - 1])) / (float)(Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level] - Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level - 1]);
                        if (mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level])
                        {
                            GetScore(0, false, tName);
                        }
                    }


                }
                else
                {

                    // Without a level-up, only the gauge moves, using the same formula.
                    Singleton<CachedManager>.instance.mUserExp_Gauge.fillAmount = (mGetTotalExp - (Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level - 1])) / (float)(Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level] - Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level - 1]);
                }
            }
        }
    }
    /// <summary>
    /// If the kill banner is already showing, it is switched off and on again so the new kill
    /// restarts it with the new name.
    /// </summary>
    public void KilledAnimation(string tName)
    {
        if (!Singleton<CachedManager>.instance.mKilledAniObject.activeSelf)
        {
            Singleton<CachedManager>.instance.mKilledNickName.SetText(tName);
            Singleton<CachedManager>.instance.mKilledAniObject.SetActive(true);
            Singleton<CachedManager>.instance.mKilledAnimator.Play("KilledAni");
        }
        else
        {
            Singleton<CachedManager>.instance.mKilledAniObject.SetActive(false);
            Singleton<CachedManager>.instance.mKilledNickName.SetText(tName);
            Singleton<CachedManager>.instance.mKilledAniObject.SetActive(true);
            Singleton<CachedManager>.instance.mKilledAnimator.Play("KilledAni");
        }

    }

    /// <summary>
    /// Hides the AI contact area and, after a 0.15-second wait, opens the end-of-run window.
    /// </summary>
    public override void DoDestroyAni()
    {
        base.DoDestroyAni();
        mAI_ContactArea.SetActive(false);
        StartCoroutine(CheckDead());
    }

    /// <summary>
    /// Chooses by the saved player data's level, not this flight's mFlight_Level: at 5 or below,
    /// the result window is initialised and opened; above that, the continue prompt opens. The
    /// mIsOpen checks keep an open window from being opened again.
    /// </summary>
    private IEnumerator CheckDead()
    {
        yield return new WaitForSeconds(0.15f);
        if (GameManager.mPlayerData.mFlight_Level <= 5)
        {
            if (UIWindowResult.instance.mIsOpen != true)
            {
                UIWindowResult.instance.InitWindow();
                UIWindowResult.instance.Open(false);
            }
        }
        else
        {
            if (UIWindowContinueMsg.instance.mIsOpen != true)
            {
                UIWindowContinueMsg.instance.Open(false);
            }
        }
    }

    /// <summary>
    /// Same window choice as CheckDead, without the delay.
    /// </summary>
    public override void Dead_To_ReStart()
    {
        mAI_ContactArea.SetActive(false);
        if (GameManager.mPlayerData.mFlight_Level <= 5)
        {
            if (UIWindowResult.instance.mIsOpen != true)
            {
                UIWindowResult.instance.InitWindow();
                UIWindowResult.instance.Open(false);
            }
        }
        else
        {
            if (UIWindowContinueMsg.instance.mIsOpen != true)
            {
                UIWindowContinueMsg.instance.Open(false);
            }
        }
    }
    /// <summary>
    /// Acts only while mIsSkillReady is set. It sets the cooldown timer to the full
    /// mSpecialCoolTime and hides the button, which Update undoes once the timer reaches zero.
    /// Categories outside 0 to 5 fire no skill but still count toward mActor_UseSpecialCount.
    /// </summary>
    public void Btn_UseSkill()
    {
        if (mIsSkillReady)
        {
            mCurrentSkillCoolTimer = 0;
            mCurrentSkillCoolTimer += mSpecialCoolTime;
            mIsActiveSkillBtn = false;
            Singleton<CachedManager>.instance.mSkillBtn_Img.enabled = false;
            switch (mFlightType_Category)
            {
                case 0:
                    Active_Skill_0();
                    break;
                case 1:
                    Active_Skill_1();
                    break;
                case 2:
                    Active_Skill_2();
                    break;
                case 3:
                    Active_Skill_3();
                    break;
                case 4:
                    Active_Skill_4();
                    break;
                case 5:
                    Active_Skill_5();
                    break;
            }
            GameManager.mActor_UseSpecialCount++;
        }
    }

    /// <summary>
    /// Each Active_Skill method pairs one skill with its sound effect, in category order: heal,
    /// laser, summon, shield, dash, bomb.
    /// </summary>
    public void Active_Skill_0()
    {
        Skill_Heal();
        Singleton<SoundManager>.instance.Effect_Skill_HPHeal();
    }
    public void Active_Skill_1()
    {
        Skill_Laser();
        Singleton<SoundManager>.instance.Effect_Skill_Laser();
    }
    public void Active_Skill_2()
    {
        Skill_Summon();
        Singleton<SoundManager>.instance.Effect_Skill_Summon();
    }
    public void Active_Skill_3()
    {
        Skill_Shield();
        Singleton<SoundManager>.instance.Effect_Skill_Shield();
    }
    public void Active_Skill_4()
    {
        Skill_Dash();
        Singleton<SoundManager>.instance.Effect_Skill_Dash();
    }
    public void Active_Skill_5()
    {
        Skill_Boom();
        Singleton<SoundManager>.instance.Effect_Skill_Bomb();
    }
}
