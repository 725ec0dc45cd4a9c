/*
 * AI-controlled flight. Each frame, Update attacks when ready, picks a random heading when the
 * direction timer runs out, casts a skill when ready, then steers and moves. The heading in
 * mLastDirection is written by random changes, wall contact and the user-tracing coroutines, and
 * each of these also resets mCurrentChangeDirTimer so its choice holds for a while. Experience
 * raises levels through StatData's LevelUp_EXP table, and each level's skill point goes to a
 * random one of eight skills. After death the flight restarts five seconds later, either keeping
 * part of its experience or starting over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class Flight_AI : FlightObjectControl
{
    /// <summary>
    /// Unit step for this frame. Its component on an axis is zeroed at the map edge so the flight
    /// cannot push outward.
    /// </summary>
    protected Vector3 mLastMoveVector;
    /// <summary>
    /// Heading the flight turns toward. Each assignment made here normalises it.
    /// </summary>
    protected Vector3 mLastDirection;


    Coroutine mTracingUserCoroutine;

    int mRandomNum;
    int mFollowCount;

    protected float mCurrentChangeDirTimer;
    protected Coroutine ChangeDirectionCoroutine;

    WaitForSeconds mLookAtTimer = new WaitForSeconds(2.0f);
    WaitForSeconds mFollowTimer = new WaitForSeconds(0.5f);

    /// <summary>
    /// True once the countdown reaches 0. Update then picks a new random heading, which puts 4
    /// seconds back on the timer.
    /// </summary>
    protected bool mIsChangeDir
    {
        get
        {
            return mCurrentChangeDirTimer <= 0;
        }
    }

    /// <summary>
    /// Runs for the flight's whole life, counting the timer down by game delta time while alive and
    /// clamping at 0; e.g. 0.01 left minus a 0.016 step gives 0.
    /// </summary>
    protected IEnumerator ChangeDirectionCheckUpdate()
    {
        while (true)
        {
            if (!mIsDead && mCurrentChangeDirTimer > 0)
            {
                mCurrentChangeDirTimer = Mathf.Max(mCurrentChangeDirTimer - GameManager.mGameDeltaTime, 0.0f);
            }
            yield return null;
        }
    }

    public override void InitFlight(int tFlightType_Num, int tAllyNum)
    {
        mIsDestroy = false;
        mIsAntiDamage = false;
        mIsAntiCrashDamage = false;

        mKillCount = 0;

        // The sprite index is the category times 4, e.g. category 2 uses AI sprite 8. The category
        // itself is kept for restarts.
        mFlightType_Num = tFlightType_Num * 4;
        mFlightType_Category = tFlightType_Num;
        // Offset by one, so index 0 becomes ally 1. Continue_InitFlight subtracts the 1 again when
        // it calls back in here.
        mAllyNum = tAllyNum + 1;
        
        mFlight_Profile_NickName.SetText(mObject_NickName);
        mFlight_Image.sprite = Singleton<CachedManager>.instance.mAIFlight_Sprite[mFlightType_Num];

        mFlight_Level = 1;

        // Random spawn point with a 2-unit margin inside the map, e.g. a width of 300 gives x
        // between -148 and 148.
        var tRandomVector = new Vector2(Random.Range(-Singleton<StatData>.instance.MapSize_X / 2.0f+2.0f, Singleton<StatData>.instance.MapSize_X / 2.0f-2.0f),
                                            Random.Range(-Singleton<StatData>.instance.MapSize_Y / 2.0f+2.0f, Singleton<StatData>.instance.MapSize_Y / 2.0f-2.0f));
        this.transform.localPosition = tRandomVector;
        mGetTotalExp = 0;
        mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));

        mSkill_Point = 0;
        for (int i = 0; i < 8; i++)
        {
            mSkillLevel[i] = 0;
        }

        // Points are spent and SetStat runs before HP is filled from mMaxHP.
        AI_SkillUP();
        SetStat();

        mCurrentHP = mMaxHP;

        // These null checks keep a second copy of each long-running coroutine from starting when
        // InitFlight is called again.
        if (mAttackCooltimeCheckCoroutine == null)
        {
            mAttackCooltimeCheckCoroutine = StartCoroutine(AttackCooltimeCheckUpdate());
        }
        if (mSkillCoolTimeCheckCoroutine == null)
        {
            // The first skill becomes ready only after the skill timer, starting at 5, runs down.
            mCurrentSkillCoolTimer = 5;
            mSkillCoolTimeCheckCoroutine = StartCoroutine(SkillCoolTimeCheckUpdate());
        }
        // Started on every init, unlike the guarded coroutines around it.
        StartCoroutine(SpawnAntiDamage());
        if (mHP_RecoverCoroutine == null)
        {
            DoHP_Recover();
        }
        if (ChangeDirectionCoroutine == null)
        {
            ChangeDirectionCoroutine = StartCoroutine(ChangeDirectionCheckUpdate());
        }
        base.InitFlight(tFlightType_Num, tAllyNum);
    }

    public override void Continue_InitFlight()
    {
        base.Continue_InitFlight();
        mFlight_Profile_NickName.SetText(mObject_NickName);


        // The roll is 0-9. Values 0-6 (7 in 10) keep scaled experience and rebuild the level;
        // values 7-9 start over from level 1.
        int tCheckContinue = Random.Range(0, 10);


        if (tCheckContinue < 7)
        {

            int tRandomNum = Random.Range(0, 6);
            // Picks one of sprite indices 0-5 directly, not category × 4 as in InitFlight.
            mFlightType_Num = tRandomNum;

            
            // Keeps (Continue_Contain_EXPRate + 10) percent, multiplying before the integer
            // division; e.g. a rate of 40 and 1000 exp leave 1000 × 50 / 100 = 500.
            mGetTotalExp = (int)(mGetTotalExp * (Singleton<StatData>.instance.Continue_Contain_EXPRate + 10) / 100);
            mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));

            // Walks up to 45 thresholds and stops at the first one not reached. The last index i
            // that passed sets level i + 1 with i skill points, e.g. passing entries 0-9 gives
            // level 10 and 9 points.
            for (int i = 0; i < 45; i++)
            {
                if (mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[i])
                {
                    mFlight_Level = i + 1;
                    mSkill_Point = i;
                    if (mSkill_Point > 0)
                    {
                        mIsExtra_Point = true;
                    }
                    else
                    {
                        mIsExtra_Point = false;
                    }

                    // Grade bands: levels 1-14 are grade 0, 15-29 grade 1, 30-44 grade 2, and 45
                    // is grade 3 and max level.
                    if(mFlight_Level < 15)
                    {
                        mFlight_Grade = 0;
                    }
                    else if(mFlight_Level >= 15 && mFlight_Level < 30)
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
            AI_SkillUP();


            mIsDestroy = false;
            mIsAntiDamage = false;
            mIsAntiCrashDamage = false;

            SetStat();
            mCurrentHP = mMaxHP;

            var tRandomVector = new Vector2(Random.Range(-Singleton<StatData>.instance.MapSize_X / 2.0f + 2.0f, Singleton<StatData>.instance.MapSize_X / 2.0f - 2.0f),
                                                Random.Range(-Singleton<StatData>.instance.MapSize_Y / 2.0f + 2.0f, Singleton<StatData>.instance.MapSize_Y / 2.0f - 2.0f));
            this.transform.localPosition = tRandomVector;
        }
        else
        {
            // Stops and clears the attack cooldown coroutine so InitFlight starts a fresh one. The
            // other guarded coroutines keep running.
            if (mAttackCooltimeCheckCoroutine != null)
            {
                StopCoroutine(mAttackCooltimeCheckCoroutine);
                mAttackCooltimeCheckCoroutine = null;
            }
            mFlight_Level = 1;
            mSkill_Point = 0;
            mFlight_Grade = 0;
            // Subtracting 1 undoes InitFlight's ally offset, so the flight keeps its ally number.
            InitFlight(mFlightType_Category, mAllyNum - 1);
        }
        mKillCount = 0;
        StartCoroutine(SpawnAntiDamage());
    }

    /// <summary>
    /// After the base stats are set, grades 0-3 reapply the AI sprite for the current type index.
    /// Any other grade leaves the sprite as it is.
    /// </summary>
    public override void SetStat()
    {
        base.SetStat();
        switch (mFlight_Grade)
        {
            case 0:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mAIFlight_Sprite[mFlightType_Num];
                break;
            case 1:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mAIFlight_Sprite[mFlightType_Num];
                break;
            case 2:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mAIFlight_Sprite[mFlightType_Num];
                break;
            case 3:
                mFlight_Image.sprite = Singleton<CachedManager>.instance.mAIFlight_Sprite[mFlightType_Num];
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Turns toward mLastDirection unless dashing, then moves along the head transform's offset
    /// from the body. Motion therefore follows the current facing, not the target heading.
    /// </summary>
    public void AI_MoveUpdate()
    {
        if (!mIsDash)
        {
            mpFlightTrans.rotation = Quaternion.Slerp(mpFlightTrans.rotation, Quaternion.LookRotation(Vector3.forward, mLastDirection), mTurnSpeed * GameManager.mGameDeltaTime);
        }
        mLastMoveVector = (mpFlightHeadTrans.position - mpFlightTrans.position).normalized;

        // Clamps the position to ±148.5 on each axis and drops only the outward part of the step,
        // so the flight can still slide along the edge or move away from it.
        if (CachedTransform.position.x >= 148.5)
        {
            CachedTransform.position = new Vector2(148.5f, CachedTransform.position.y);
            if (mLastMoveVector.x >= 0)
            {
                mLastMoveVector.x = 0;
            }
        }
        else if (CachedTransform.position.x <= -148.5)
        {
            CachedTransform.position = new Vector2(-148.5f, CachedTransform.position.y);
            if (mLastMoveVector.x <= 0)
            {
                mLastMoveVector.x = 0;
            }
        }

        if (CachedTransform.position.y >= 148.5)
        {
            CachedTransform.position = new Vector2(CachedTransform.position.x, 148.5f);
            if (mLastMoveVector.y >= 0)
            {
                mLastMoveVector.y = 0;
            }
        }
        else if (CachedTransform.position.y <= -148.5)
        {
            CachedTransform.position = new Vector2(CachedTransform.position.x, -148.5f);
            if (mLastMoveVector.y <= 0)
            {
                mLastMoveVector.y = 0;
            }
        }

        CachedTransform.Translate(mLastMoveVector * mMaxMoveSpeed * GameManager.mGameDeltaTime);
    }
    /// <summary>
    /// Nothing runs while mIsDestroy is set. Otherwise the frame goes attack, heading change,
    /// skill, then movement.
    /// </summary>
    private void Update()
    {
        if (!mIsDestroy)
        {

            if (mIsCanAttack)
            {
                DoFireAttack();
            }
            if (mIsChangeDir)
            {
                ChangeDirection();
            }
            if (mIsSkillReady)
            {
                DoSkillFire();
            }
            AI_MoveUpdate();
        }
    }

    /// <summary>
    /// Called only when the timer is at 0, so adding 4 holds the new random unit heading for 4
    /// seconds.
    /// </summary>
    public void ChangeDirection()
    {
        mCurrentChangeDirTimer += 4.0f;
        mLastDirection.x = Random.Range(-1.0f, 1.0f);
        mLastDirection.y = Random.Range(-1.0f, 1.0f);

        mLastDirection = mLastDirection.normalized;
    }

    /// <summary>
    /// Spends one point per call and calls itself until no points remain. A random skill of the
    /// eight gets +1; if it is already at 7, the next index is tried, wrapping from 7 to 0. E.g.
    /// with skill 5 at 7 and a roll of 5, skill 6 is raised.
    /// </summary>
    public void AI_SkillUP()
    {
        if (mSkill_Point != 0)
        {
            mSkill_Point--;
            var tRandomNum = Random.Range(0, 8);
            while (true)
            {
                if (mSkillLevel[tRandomNum] < 7)
                {
                    mSkillLevel[tRandomNum] += 1;
                    break;
                }
                else if (tRandomNum < 7)
                {
                    tRandomNum += 1;
                }
                else
                {
                    tRandomNum = 0;
                }
            }
            AI_SkillUP();
        }
    }

    /// <summary>
    /// Adds experience and levels up when the total reaches the next threshold. After a level-up
    /// below 45 it calls itself with 0 exp, so one large gain can cross several levels. Reaching 45
    /// spends the points, sets max level and ends further level-ups.
    /// </summary>
    public override void GetScore(int tExp, bool tIsFlight, string tName = null)
    {
        if (!mIsDestroy)
        {
            mGetTotalExp += tExp;
            mFlight_Profile_Exp.SetText(Singleton<GameManager>.instance.ScoreToString(mGetTotalExp));
            // LevelUp_EXP[mFlight_Level] is the total needed for the next level, e.g. level 3
            // checks entry 3.
            if (!mIsMaxLevel && mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level])
            {
                mFlight_Level += 1;
                mSkill_Point += 1;
                if (mFlight_Level == 45)
                {
                    AI_SkillUP();
                    SetStat();
                    mIsMaxLevel = true;
                }
                else
                {
                    AI_SkillUP();
                    SetStat();
                    if (mGetTotalExp >= Singleton<StatData>.instance.LevelUp_EXP[mFlight_Level])
                    {
                        GetScore(0, true, tName);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits five seconds, then fires the restart animation trigger, re-enables the collider and
    /// runs the continue logic.
    /// </summary>
    public override void Dead_To_ReStart()
    {
        base.StartCoroutine(DelaySetAction(5.0f, () =>
        {
            mObjectAnimator.SetTrigger("ReStart");
            ColliderEnable();
            Continue_InitFlight();
        }));
    }

    /// <summary>
    /// Within 3 units of an edge, the heading's component on that axis is forced inward with a size
    /// of 0.3-1, and the other component is left as it is. The result is normalised and held for 4
    /// seconds.
    /// </summary>
    public override void ContactWall()
    {
        mCurrentChangeDirTimer = 4.0f;
        if (CachedTransform.position.x >= (Singleton<StatData>.instance.MapSize_X * 0.5f) - 3.0f)
        {
            mLastDirection.x = Random.Range(-1.0f, -0.3f);
        }
        else if (CachedTransform.position.x <= -(Singleton<StatData>.instance.MapSize_X * 0.5f) + 3.0f)
        {
            mLastDirection.x = Random.Range(0.3f, 1.0f);
        }

        if (CachedTransform.position.y >= (Singleton<StatData>.instance.MapSize_Y * 0.5f) - 3.0f)
        {
            mLastDirection.y = Random.Range(-1.0f, -0.3f);
        }
        else if (CachedTransform.position.y <= -(Singleton<StatData>.instance.MapSize_Y * 0.5f) + 3.0f)
        {
            mLastDirection.y = Random.Range(0.3f, 1.0f);
        }
        mLastDirection = mLastDirection.normalized;
    }

    /// <summary>
    /// Cancels any tracing already running, then picks one mode: 8 in 10 look at the user, and 2 in
    /// 10 follow.
    /// </summary>
    public override void TracingUser()
    {
        if (mTracingUserCoroutine != null)
        {
            StopCoroutine(mTracingUserCoroutine);
            mTracingUserCoroutine = null;
        }
        if (mTracingUserCoroutine == null)
        {
            mRandomNum = Random.Range(0, 10);
            if (mRandomNum < 8)
            {
                mTracingUserCoroutine = StartCoroutine(LookAtUser());
            }
            else
            {
                mFollowCount = 0;
                mTracingUserCoroutine = StartCoroutine(FollowUser());
            }
        }
    }


    /// <summary>
    /// Aims at the player's current position and holds for 2 seconds. A coin flip then repeats the
    /// look or ends tracing; each repeat stores its new coroutine handle so StopTracingUser can
    /// cancel it.
    /// </summary>
    IEnumerator LookAtUser()
    {
        // Setting the timer to 4, longer than either hold, keeps Update's random heading change
        // from overriding the aim.
        mCurrentChangeDirTimer = 4.0f;
        mLastDirection = GameManager.mPlayerData.mpFlightTrans.position - mpFlightTrans.position;
        mLastDirection = mLastDirection.normalized;
        yield return mLookAtTimer;

        mRandomNum = 0;
        mRandomNum = Random.Range(0, 2);

        if (mRandomNum == 0)
        {
            mTracingUserCoroutine = StartCoroutine(LookAtUser());
        }
        else
        {
            StopTracingUser();
        }
    }

    /// <summary>
    /// Re-aims at the player every 0.5 seconds. The count runs 1 to 21, so tracing ends after the
    /// 21st aim, about 10.5 seconds in.
    /// </summary>
    IEnumerator FollowUser()
    {
        mCurrentChangeDirTimer = 4.0f;
        mFollowCount += 1;

        mLastDirection = GameManager.mPlayerData.mpFlightTrans.position - mpFlightTrans.position;
        mLastDirection = mLastDirection.normalized;

        yield return mFollowTimer;

        if (mFollowCount <= 20)
        {
            mTracingUserCoroutine = StartCoroutine(FollowUser());
        }
        else
        {
            mFollowCount = 0;
            StopTracingUser();
        }
    }

    public void StopTracingUser()
    {
        if (mTracingUserCoroutine != null)
        {
            StopCoroutine(mTracingUserCoroutine);
            mTracingUserCoroutine = null;
        }
    }


    public void Active_Skill_0()
    {

    }

    public void Active_Skill_1()
    {

    }

    public void Active_Skill_2()
    {

    }

    public void Active_Skill_3()
    {

    }

    public void Active_Skill_4()
    {

    }

    public void Active_Skill_5()
    {

    }
}
