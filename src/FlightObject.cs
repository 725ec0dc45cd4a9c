/*
 * Holds a flight's combat and progression stats and applies damage to it. Both HitDamage overloads
 * follow the same flow: skip if destroyed or protected, then either zero HP, pay the attacker
 * mFlight_Level * 10 and call DoDestroyAni, or subtract the damage and call DoHitAni, refreshing
 * the HP gauge and finally running the optional callback. The second overload also raises
 * mIsAnitiCrashDamage after a survived hit and clears it after a delay through DelayCrashDamage,
 * so repeated contacts in that window are ignored. DoDestroyAni and DoHitAni are empty hooks for
 * subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FlightObject : ObjectBase
{
    public int mMissileDamage;
    public int mBodyDamage;

    public double mMaxHP;
    public double mCurrentHP;

    public int mHPRegen;

    public float mMissileCoolTime;

    public float mMoveSpeedRate;

    public float mMaxMoveSpeed;


    public int mCritical;

    public float mSpecialCoolTime;

    public float mAttackCooltime;

    public float mBulletSpeed = 18;

    public float mTurnSpeed = 0.5f;

    public float mHPRecover_Time = 10f;


    public string mFlight_NickName;

    public int mSpecial_HPRecovery;
    public float mSpecial_LazerTime;
    public int mSpecial_SubFlight_Count;
    public int mSpecial_SubFlight_MissileDamage;
    public int mSpecial_SubFlight_BodyDamage;
    public int mSpecial_SubFlight_MaxHP;
    public int mSpecial_SubFlight_HPRegen;
    public float mSpecial_SubFlight_MissileCoolTime;
    public float mSpecial_SubFlight_TurnSpeed;
    public int mSpecial_SubFlight_Critical;
    public float mSpecial_Shield;
    public int mSpecial_DashDamageRate;
    public float mSpecial_DashTime;
    public int mSpecial_BoomRange;
    public float mSpecial_BoomDamageRate;


    public int mFlight_Num;
    public int mFlightType_Num;

    public bool mIsDestory;
    public bool mIsAntiDamage;
    public bool mIsAnitiCrashDamage;


    /// <summary>
    /// One level per skill slot, eight slots, matching the loops that reset and draw them.
    /// </summary>
    public int[] mSkillLevel = new int[8];



    public FlightStat mStatData = new FlightStat();

    public int mFlight_Level;

    public int mFlight_Grade;

    public bool mIsMaxLevel;

    public int mSkill_Point;
    public bool mIsExtra_Point;


    public int mGetTotalScore;
    public int mGetTotalExp;

    public int mKillCount;

    public bool mIsAI;

    public GameObject mHPGaugeObject;
    public Image mHPGauge;

    /// <summary>
    /// A source whose tFlight_Num equals this flight's own mFlight_Num deals nothing. A hit equal
    /// to or above the remaining HP is lethal, so 30 damage with 30 HP left destroys the flight
    /// instead of leaving 0.
    /// </summary>
    public void HitDamage(int tDamage, int tFlight_Num, FlightObjectControl tUser = null, ScoreObjectControl tObject = null, System.Action tAction = null)
    {
        if (!mIsDestory)
        {
            if (!mIsAntiDamage)
            {
                if (tFlight_Num != mFlight_Num)
                {

                    if (mCurrentHP <= tDamage)
                    {
                        mCurrentHP = 0;

                        mHPGauge.fillAmount = (float)(mCurrentHP / mMaxHP);

                        Singleton<CachedManager>.instance.mUserKilledByAI = null;
                        Singleton<CachedManager>.instance.mUserKilledByObject = null;

                        // The attacker is paid only while alive, and the score is the victim's
                        // level times ten, so a level 7 victim gives 70; mIsAI and the nickname
                        // are passed along with it.
                        if (tUser != null)
                        {
                            if (!tUser.mIsDead)
                            {
                                tUser.GetScore(mFlight_Level * 10, mIsAI, mFlight_NickName);
                            }
                        }

                        DoDestroyAni();

                    }

                    else
                    {

                        mCurrentHP -= tDamage;
                        DoHitAni();
                        mHPGauge.fillAmount = (float)(mCurrentHP / mMaxHP);
                    }

                    // The callback runs after both lethal and survived hits, but not when the hit
                    // is ignored.
                    if (tAction != null)
                        tAction();
                }


            }

        }
    }

    /// <summary>
    /// Timed hit with no source-number check, refused while either protection flag is set.
    /// </summary>
    public void HitDamage(int tDamage, float tDamageCoolTime, System.Action tAction = null, FlightObjectControl tUser = null, ScoreObjectControl tObject = null)
    {
        if (!mIsDestory)
        {
            if (!mIsAntiDamage && !mIsAnitiCrashDamage)
            {
                if (mCurrentHP <= tDamage)
                {
                    mCurrentHP = 0;

                    mHPGauge.fillAmount = (float)(mCurrentHP / mMaxHP);

                    if (tUser != null)
                    {
                        if (!tUser.mIsDead)
                        {
                            tUser.GetScore(mFlight_Level * 10, mIsAI, mFlight_NickName);
                        }
                        if (!mIsAI)
                        {
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;
                        }
                    }
                    if (tObject != null)
                    {
                        if (!mIsAI)
                        {
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;
                        }

                    }

                    DoDestroyAni();

                }

                else
                {

                    mCurrentHP -= tDamage;

                    mHPGauge.fillAmount = (float)(mCurrentHP / mMaxHP);
                    // Protection is raised before the coroutine starts, so later hits are refused
                    // until tDamageCoolTime seconds pass. A lethal hit sets no protection.
                    mIsAnitiCrashDamage = true;
                    DoHitAni();
                    StartCoroutine(DelayCrashDamage(tDamageCoolTime));
                }
                if (tAction != null)
                    tAction();
            }


        }
    }

    /// <summary>
    /// Clears crash protection after the given seconds. It runs as a coroutine on this component,
    /// so it stops if the GameObject is deactivated first.
    /// </summary>
    IEnumerator DelayCrashDamage(float tDamageCoolTime)
    {
        yield return new WaitForSeconds(tDamageCoolTime);
        mIsAnitiCrashDamage = false;
    }
    /// <summary>
    /// Empty hook called on a lethal hit.
    /// </summary>
    public virtual void DoDestroyAni()
    {

    }

    public virtual void DoHitAni()
    {
        
    }
}
