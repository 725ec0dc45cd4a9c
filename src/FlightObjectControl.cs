/*
 * Drives one combat flight. It derives the flight's stats from its level, grade and per-stat skill
 * levels, fires missiles, runs a special skill chosen by category, and resolves incoming hits
 * against HP, an active shield or a dash. InitFlight resets progression, then SetStat recomputes
 * every stat from the FlightStat tables, and DeActiveDash reuses the same formulas. Two per-frame
 * coroutines count the attack and skill timers down to zero, and firing or casting pushes them
 * back up. Coroutine handles for the shield duration, the shield hit flash and HP recovery also
 * mark whether that timer is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using TMPro;

public class FlightObjectControl : BaseGameObject
{
    #region Flight_Status

    public int mMissileDamage;
    public int mHPRegen;
    /// <summary>
    /// mMissileCoolTime is the tabled regen rate. mAttackCoolTime is the number of seconds actually
    /// added to the attack timer per volley; SetStat sets it to the global base cooldown times this
    /// rate.
    /// </summary>
    public float mMissileCoolTime;
    public float mMoveSpeedRate;
    public float mSpecialCoolTime;
    public float mAttackCoolTime;

    // 비행기 사령관 설정 & 강화
    public int mAllyNum;
    /// <summary>
    /// Indexes StatData.FlightStats and selects both the fire pattern and the special skill.
    /// DoFireAttack, DoSkillFire and the special section of SetStat act only on values 0 to 5.
    /// </summary>
    public int mFlightType_Category;
    /// <summary>
    /// Sprite variant index, computed in SetStat as category * 4 + grade.
    /// </summary>
    public int mFlightType_Num;
    public int mFlight_Level;
    /// <summary>
    /// Grade 0 to 3, derived from the level in SetStat. It indexes the four-entry UP_ and
    /// SpecialShot tables and the grade sprites.
    /// </summary>
    public int mFlight_Grade;
    public bool mIsMaxLevel;
    /// <summary>
    /// While mIsShield is set, damage goes to mCurrentShieldHP. While mIsDash is set, incoming
    /// damage is dropped entirely.
    /// </summary>
    public bool mIsShield;
    public bool mIsDash;

    /// <summary>
    /// ActiveShield sets this to 60 + 20 * grade, and DeActiveShield sets it to 0.
    /// </summary>
    public int mCurrentShieldHP;

    public int mSkill_Point;
    public bool mIsExtra_Point;

    public int mGetTotalExp;

    public int mKillCount;

    public int mGetTotalCoin;

    //사령관 프로필
    public Image mFlight_Profile_Icon;
    public TextMeshProUGUI mFlight_Profile_NickName;
    public TextMeshProUGUI mFlight_Profile_Exp;

    public SpriteRenderer mFlight_Image;
    public Image mFlightGrade_Image;

    // 비행기 발사 포지션 & 타입 설정
    public Transform mpFlightTrans, mpFireVector, mpLaserFireVector, mpFlightHeadTrans;

    /// <summary>
    /// Three aim points. A shot's direction is an aim point minus the fire origin, and only
    /// categories 4 and 5 use all three.
    /// </summary>
    public Transform[] mpFlightBulletDir = new Transform[3];

    /// <summary>
    /// Left and right muzzles used only by category 3, which fires from both along the first aim
    /// direction.
    /// </summary>
    public Transform[] mpShieldBulletStart = new Transform[2];  // 실드 발사 오브젝트 설정

    public ScoreObjectControl mCrashScoreObjectControl;
    public FlightObjectControl mCrashFlightObjectControl;

    public FlightStat mStatData = new FlightStat();

    // 강화시 나오는 효과
    public GameObject mUpgrade_EffectObject;
    public PlaySpriteEffect mUpgrade_Effect;

    // 스킬 시전시 나오는 효과
    public GameObject mSkill_EffectObject;
    public PlaySpriteRendererEffect mSkill_Effect;

    // 비행기 스킬 컨트롤 설정
    public float mBulletSpeed = 18;

    public float mTurnSpeed = 0.5f;

    /// <summary>
    /// 현재 스킬 공격 속도 체크
    /// </summary>
    protected bool mIsCanAttack
    {
        // Becomes true when the timer reaches exactly 0. AttackCooltimeCheckUpdate clamps the
        // timer at 0, so this stays true until the next volley adds a cooldown.
        get { return mCurrentAttackSpeedTimer <= 0; }
    }

    protected float mCurrentAttackSpeedTimer;
    protected Coroutine mAttackCooltimeCheckCoroutine;

    /// <summary>
    /// Runs every frame for as long as the coroutine lives, subtracting GameManager.mGameDeltaTime.
    /// The countdown freezes while mIsDead is set.
    /// </summary>
    protected IEnumerator AttackCooltimeCheckUpdate()
    {
        while (true)
        {
            if (!mIsDead)
                if (mCurrentAttackSpeedTimer > 0)
                {
                    mCurrentAttackSpeedTimer = Mathf.Max(mCurrentAttackSpeedTimer - GameManager.mGameDeltaTime, 0);
                }

            yield return null;
        }
    }

    protected float mCurrentSkillCoolTimer;
    protected Coroutine mSkillCoolTimeCheckCoroutine;

    /// <summary>
    /// One level per upgradable stat, each meant to index the eight-entry FlightStat arrays: 0
    /// missile damage, 1 body damage, 2 max HP, 3 HP regen, 4 missile regen, 5 move speed, 6
    /// critical, 7 special regen.
    /// </summary>
    public int[] mSkillLevel = new int[8];

    public SubFlightControl mSubFlight_Skill;

    /// <summary>
    /// Index 0 is the shield visual that stays on while shielded; index 1 is the short flash shown
    /// on a shield hit.
    /// </summary>
    public GameObject[] mShield_Effect = new GameObject[2];

    public BoomSkill mBoom_Skill;

    /// <summary>
    /// Non-null only while the 0.2 s hit flash runs, which keeps a second flash from starting on
    /// top of it.
    /// </summary>
    private Coroutine mShieldHitDelay; // 쉴드 히트 중복 수정을 위한 변수
    /// <summary>
    /// Non-null only while the 15 s shield timer runs. Breaking the shield stops this timer so it
    /// cannot switch off a later shield.
    /// </summary>
    private Coroutine mShieldDuration; // 쉴드 지속시간 중복 수정을 위한 변수

    /// <summary>
    /// Cached so that every survived crash reuses one 0.15 s wait object.
    /// </summary>
    private WaitForSeconds mDelayCrash = new WaitForSeconds(0.15f);
    /// <summary>
    /// Holds the newest handle in the self-restarting recovery chain, so stopping this handle ends
    /// the chain.
    /// </summary>
    public Coroutine mHP_RecoverCoroutine;

    #endregion

    #region Skill_Status

    public int mSpecial_HPRecovery; // 보급기

    public float mSpecial_LazerTime; // 레이저기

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
    #endregion


    #region ////:::::스킬 쿨타임::::::://///
    /// <summary>
    /// 현재 스킬 공격 속도 체크
    /// </summary>
    protected bool mIsSkillReady
    {
        // Same zero test as mIsCanAttack, applied to the skill timer.
        get { return mCurrentSkillCoolTimer <= 0; }
    }
    /// <summary>
    /// Mirrors AttackCooltimeCheckUpdate for the skill timer, including the freeze while dead.
    /// </summary>
    protected IEnumerator SkillCoolTimeCheckUpdate()
    {
        while (true)
        {
            if (!mIsDead)
                if (mCurrentSkillCoolTimer > 0)
                {
                    mCurrentSkillCoolTimer = Mathf.Max(mCurrentSkillCoolTimer - GameManager.mGameDeltaTime, 0);
                }

            yield return null;
        }
    }

    /// <summary>
    /// Adds rather than sets: passing 5 with 3 s left gives 8 s. DoSkillFire overwrites whatever
    /// this leaves once the skill is ready.
    /// </summary>
    public void Set_CurrentSkillCoolTime(float tTime)
    {
        mCurrentSkillCoolTimer += tTime;
    }

    #endregion

    #region ///::::: Flight HP_Recover :::::///
    /// <summary>
    /// Seconds between regen ticks.
    /// </summary>
    public float mHPRecover_Time = 10;

    /// <summary>
    /// Starts one tick. Each tick calls this method again, so a single call produces an endless
    /// chain of ticks.
    /// </summary>
    public void DoHP_Recover()
    {
        mHP_RecoverCoroutine = StartCoroutine(HP_RecoverTimer());
    }

    private IEnumerator HP_RecoverTimer()
    {
        yield return new WaitForSeconds(mHPRecover_Time);
        // Caps HP at the maximum. With 95 of 100 HP and a regen of 10, 105 exceeds 100, so HP
        // becomes 100. The tick runs even when the flight is dead.
        if(mCurrentHP + mHPRegen <= mMaxHP)
        {
            mCurrentHP += mHPRegen;
        }
        else
        {
            mCurrentHP = mMaxHP;
        }
        // Restarts the chain and replaces mHP_RecoverCoroutine with the new handle.
        DoHP_Recover();
    }
    #endregion

    #region ///::::: Flight Control :::::///

    // 비행기 설정 초기화
    public virtual void InitFlight(int tFlightType_Num, int tAllyNum)
    {
        // Resets progression and damage flags for a fresh spawn. Derived stats are not recomputed
        // here.
        mIsDestroy = false;
        mIsAntiCrashDamage = false;
        mIsFlight = true;
        mSkill_Point = 0;
        mIsMaxLevel = false;
        mFlight_Level = 1;
        mFlight_Grade = 0;
        mFlightGrade_Image.sprite = Singleton<CachedManager>.instance.mFlightGrade_Sprite[mFlight_Grade];
        mIsExtra_Point = false;
        ColliderEnable();
        // Holds back the first volley by 2 s plus the current per-volley cooldown, which comes
        // from the last SetStat call.
        mCurrentAttackSpeedTimer = 2f + mAttackCoolTime;

    }

    /// <summary>
    /// Recomputes every stat from this category's FlightStat entry. The grade is derived from the
    /// level first; then each stat is its skill-level table value plus the grade bonus. Call it
    /// again after any change to the level or to skill levels.
    /// </summary>
    public virtual void SetStat()
    {
        //:::::: 기본 스텟 설정 ::::::://
        mStatData = Singleton<StatData>.instance.FlightStats[mFlightType_Category];
        mBulletSpeed = Singleton<StatData>.instance.BulletSpeed;
        mTurnSpeed = Singleton<StatData>.instance.FlightTurnSpeed;

        // Grade bands: levels 1 to 14 give grade 0, 15 to 29 grade 1, 30 to 44 grade 2, and 45 or
        // more grade 3. The upgrade effect plays only when the grade actually rises into a band;
        // falling back to grade 0 plays nothing.
        if (mFlight_Level < 15)
        {
            if(mFlight_Grade != 0)
                mFlight_Grade = 0;
        }
        else if (mFlight_Level >= 15 && mFlight_Level < 30)
        {
            if (mFlight_Grade != 1)
            {
                mFlight_Grade = 1;

                mUpgrade_EffectObject.SetActive(true);
                mUpgrade_Effect.Play_SpriteEffect(0.05f, false);

                // Only ally 0, the side whose deaths are recorded in CachedManager, plays the
                // upgrade sound.
                if(mAllyNum == 0)
                {
                    Singleton<SoundManager>.instance.Effect_Machin();
                }
            }
        }
        else if (mFlight_Level >= 30 && mFlight_Level < 45)
        {
            if (mFlight_Grade != 2)
            {
                mFlight_Grade = 2;

                mUpgrade_EffectObject.SetActive(true);
                mUpgrade_Effect.Play_SpriteEffect(0.05f, false);

                if (mAllyNum == 0)
                {
                    Singleton<SoundManager>.instance.Effect_Machin();
                }
            }
        }
        else if (mFlight_Level >= 45)
        {
            if (mFlight_Grade != 3)
            {
                mFlight_Grade = 3;

                mUpgrade_EffectObject.SetActive(true);
                mUpgrade_Effect.Play_SpriteEffect(0.05f, false);

                if (mAllyNum == 0)
                {
                    Singleton<SoundManager>.instance.Effect_Machin();
                }
            }
        }

        mFlightGrade_Image.sprite = Singleton<CachedManager>.instance.mFlightGrade_Sprite[mFlight_Grade];
        // For example, category 2 at grade 1 gives 9.
        mFlightType_Num = (mFlightType_Category * 4) + mFlight_Grade;

        // For example, skill level 3 at grade 1 gives MissileDamage[3] + UP_MissileDamage[1].
        mMissileDamage = mStatData.MissileDamage[mSkillLevel[0]] + mStatData.UP_MissileDamage[mFlight_Grade];
        mBodyDamage = mStatData.BodyDamage[mSkillLevel[1]] + mStatData.UP_BodyDamage[mFlight_Grade];
        mMaxHP = mStatData.MaxHP[mSkillLevel[2]] + mStatData.UP_MaxHP[mFlight_Grade];
        mHPRegen = mStatData.HPRegen[mSkillLevel[3]] + mStatData.UP_HPRegen[mFlight_Grade];
        // The grade bonus is subtracted here, so a higher grade lowers the regen value and
        // therefore the cooldown.
        mMissileCoolTime = (mStatData.MissileRegen[mSkillLevel[4]] - mStatData.UP_MissileRegen[mFlight_Grade]);
        // With a base cooldown of 1 and a regen value of 0.8, each volley adds 0.8 s to the attack
        // timer.
        mAttackCoolTime = Singleton<StatData>.instance.Flight_BaseAttackCoolTime * mMissileCoolTime;
        mMoveSpeedRate = mStatData.MoveSpeed[mSkillLevel[5]] + mStatData.UP_MoveSpeed[mFlight_Grade];
        // Move speed is also a rate times the global base. DeActiveDash restores it with the same
        // formula.
        mMaxMoveSpeed = Singleton<StatData>.instance.Flight_BaseMoveSpeed * mMoveSpeedRate;

        // Ally 0 always receives its critical chance. Other allies receive it only while
        // GameManager.mPlayerData is set; otherwise they keep their previous value.
        if (mAllyNum == 0)
        {
            mCritical = mStatData.Critical[mSkillLevel[6]] + mStatData.UP_Critical[mFlight_Grade];
        }
        else
        {
            if(GameManager.mPlayerData != null)
                mCritical = mStatData.Critical[mSkillLevel[6]] + mStatData.UP_Critical[mFlight_Grade];
        }
            
        // Seconds placed on the skill timer per cast, before DoSkillFire adds its random extra.
        mSpecialCoolTime = mStatData.SpecialRegen[mSkillLevel[7]] + mStatData.UP_SpecialRegen[mFlight_Grade];

        // Only the current category's special fields are refreshed. The fields of other categories
        // keep their old values.
        switch (mFlightType_Category)
        {
            case 0: // 보급기
                // SpecialShot serves as a heal amount here, a subflight count for category 2 and a
                // shield value for category 3.
                mSpecial_HPRecovery = mStatData.SpecialShot[mFlight_Grade];
                break;
            case 1: // 레이저기
                mSpecial_LazerTime = mStatData.SpecialShot_Time[mFlight_Grade];
                break;
            case 2: // 소환기
                mSpecial_SubFlight_Count = mStatData.SpecialShot[mFlight_Grade];
                mSpecial_SubFlight_MissileDamage = mStatData.Sub_MissileDamage;
                mSpecial_SubFlight_BodyDamage = mStatData.Sub_BodyDamage;
                mSpecial_SubFlight_MaxHP = mStatData.Sub_MaxHP;
                mSpecial_SubFlight_HPRegen = mStatData.Sub_HPRegen;
                mSpecial_SubFlight_MissileCoolTime = mStatData.Sub_MissileRegen;
                mSpecial_SubFlight_TurnSpeed = mStatData.Sub_TurnSpeed;
                mSpecial_SubFlight_Critical = mStatData.Sub_Critical;
                break;
            case 3: // 방어기
                mSpecial_Shield = mStatData.SpecialShot[mFlight_Grade];
                break;
            case 4: // 돌격기
                mSpecial_DashDamageRate = mStatData.SpecialShot_Damage[mFlight_Grade];
                mSpecial_DashTime = mStatData.SpecialShot_Time[mFlight_Grade];
                break;
            case 5: // 충격기
                mSpecial_BoomDamageRate = mStatData.SpecialShot_Damage[mFlight_Grade];
                mSpecial_BoomRange = mStatData.SpecialShot_Range[mFlight_Grade];
                break;
        }
    }

    // 보상형 광고 이어 하기에서 스킬 레벨만 초기화
    public virtual void Continue_InitFlight()
    {
        // Clears all eight skill levels and the progression fields. Derived stats keep their old
        // values until SetStat runs again.
        for(int i = 0; i <8; i++)
        {
            mSkillLevel[i] = 0;
        }

        mSkill_Point = 0;
        mIsMaxLevel = false;
        mFlight_Level = 1;
        mFlight_Grade = 0;
        mFlightGrade_Image.sprite = Singleton<CachedManager>.instance.mFlightGrade_Sprite[mFlight_Grade];
        mIsExtra_Point = false;
        mCurrentAttackSpeedTimer = 2f + mAttackCoolTime;
    }


    /// <summary>
    /// Grants 2 s during which HitDamage and HitCrashDamage ignore every hit, shown through the
    /// SpawnAnti animator flag.
    /// </summary>
    public IEnumerator SpawnAntiDamage()
    {
        mIsAntiDamage = true;
        mObjectAnimator.SetBool("SpawnAnti", true);
        yield return new WaitForSeconds(2f);
        mIsAntiDamage = false;
        mObjectAnimator.SetBool("SpawnAnti", false);
    }


    // 미사일 공격 제어 메서드
    public void DoFireAttack()
    {
        // Adds instead of setting. When the timer is at 0 this equals the cooldown, but the method
        // does not check mIsCanAttack itself, so a call while the timer is running stacks another
        // cooldown.
        mCurrentAttackSpeedTimer += mAttackCoolTime;

        // Volley size by category: 0 fires one shot, 1 to 3 fire two, and 4 and 5 fire three. Each
        // direction is an aim point minus mpFireVector.
        switch (mFlightType_Category)
        {
            case 0: // 보급기
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpFireVector.position, this);
                break;
            case 1: // 레이저기
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[1].position - mpFireVector.position), mpFireVector.position, this);
                break;
            case 2: // 소환기
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[1].position - mpFireVector.position), mpFireVector.position, this);
                break;
            case 3: // 방어기
                // Both shield muzzles fire parallel shots along the first aim direction, which is
                // measured from mpFireVector rather than from the muzzles.
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpShieldBulletStart[0].position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpShieldBulletStart[1].position, this);
                break;
            case 4: // 돌격기
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[1].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[2].position - mpFireVector.position), mpFireVector.position, this);
                break;
            case 5: // 충격기
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[0].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[1].position - mpFireVector.position), mpFireVector.position, this);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, mFlight_Grade, mBulletSpeed, (mpFlightBulletDir[2].position - mpFireVector.position), mpFireVector.position, this);
                break;
        }
        
    }

    // 스킬 공격 메서드
    public void DoSkillFire()
    {
        // Does nothing while the skill timer is still running.
        if (mIsSkillReady)
        {
            // Zeroes the timer first, so any extra time left by Set_CurrentSkillCoolTime is
            // discarded. The new wait is mSpecialCoolTime plus a random 0 to 30 s; for example, 20
            // + 7.5 gives 27.5 s.
            mCurrentSkillCoolTimer = 0;
            float tRand = Random.Range(0, 30f);
            mCurrentSkillCoolTimer += mSpecialCoolTime + tRand;

            // Categories outside 0 to 5 still consume the cooldown but cast nothing.
            switch (mFlightType_Category)
            {
                case 0: // 보급기
                    Skill_Heal();
                    break;
                case 1: // 레이저기
                    Skill_Laser();
                    break;
                case 2: // 소환기
                    Skill_Summon();
                    break;
                case 3: // 방어기
                    Skill_Shield();
                    break;
                case 4: // 돌격기
                    Skill_Dash();
                    break;
                case 5: // 충격기
                    Skill_Boom();
                    break;
            }
        }
    }

    // 스킬 : 체력 회복기
    public void Skill_Heal()
    {
        // Caps HP at the maximum: 90 of 100 HP healed by 25 gives 100.
        if(mCurrentHP + mSpecial_HPRecovery >= mMaxHP)
        {
            mCurrentHP = mMaxHP;
        }
        else
        {
            mCurrentHP += mSpecial_HPRecovery;
        }

        mSkill_EffectObject.SetActive(true);
        mSkill_Effect.Play_SpriteEffect(0.1f, false);
    }

    // 스킬 : 레이저기
    public void Skill_Laser()
    {
        mSkill_EffectObject.SetActive(true);
        // The laser is spawned inside a callback handed to the sprite effect rather than directly
        // here, with a speed argument of 10.
        mSkill_Effect.Play_SpriteEffect(0.1f, false, () =>
        {
            BulletManager.SpawnLaserBullet(mAllyNum, mFlight_Grade, 10f, (mpFlightBulletDir[0].position - mpFireVector.position), mpLaserFireVector.position, this);
        });

        // Stops the effect after the current grade's laser time.
        StartCoroutine(Skill_Effect_Loop(mSpecial_LazerTime));
    }

    // 스킬 : 보급수송기
    public void Skill_Summon()
    {
        mSubFlight_Skill.ActiveSkill_SubFlight(15f);
    }

    // 스킬 : 방어기
    public void Skill_Shield()
    {
        ActiveShield();
    }

    // 스킬 : 돌격기
    public void Skill_Dash()
    {
        ActiveDash();
    }
    
    public void Skill_Boom()
    {
        ActiveBoom();
    }

    /// <summary>
    /// Generic timed stop for the skill sprite effect.
    /// </summary>
    private IEnumerator Skill_Effect_Loop(float tTime)
    {
        yield return new WaitForSeconds(tTime);
        mSkill_Effect.Stop_SpriteEffect();
    }

    /// <summary>
    /// Disables collision, clears the hit animation and triggers the destroy animation. Setting
    /// mIsDestroy makes both damage paths ignore any later hits.
    /// </summary>
    public virtual void DoDestroyAni()
    {
        ColliderDisable();
        mObjectAnimator.SetBool("DoHitAni", false);
        ColliderDisable();
        mObjectAnimator.SetTrigger("DoDestroy");
        ColliderDisable();
        mIsDestroy = true;
    }

    public virtual void Dead_To_ReStart()
    {
    }

    /// <summary>
    /// Resolves a projectile hit. Nothing happens while the flight is destroyed, invulnerable, or
    /// hit by its own ally number. A critical roll doubles the damage, which then goes to HP, to
    /// the shield while mIsShield is set, or nowhere while dashing. tAction runs for every
    /// non-friendly hit that reaches that point, even when the shield or the dash absorbs it.
    /// </summary>
    public override void HitDamage(int tDamage, int tAllyNum, BaseGameObject tObject = null, System.Action tAction = null)
    {
        if (!mIsDestroy && !mIsAntiDamage)
        {
            if (tAllyNum != mAllyNum)
            {
                // A random integer from 0 to 99. The hit is critical when the roll is at most the
                // attacker's mCritical, so a critical value of 10 succeeds on 11 of 100 rolls.
                mCriticalNum = Random.Range(0, 100);

                if(mCriticalNum <= tObject.mCritical)
                {
                    // 실드, 돌격기가 아닌 경우
                    if (!mIsShield && !mIsDash)
                    {
                        // A hit is lethal when HP is at or below the doubled damage: 30 HP against
                        // a critical 15 drops to 0 and counts as a kill.
                        if (mCurrentHP <= tDamage * 2)
                        {
                            mCurrentHP = 0;
                            mHPControl.RefreshGauge();
                            // Both killer records are cleared first, then set below only for the
                            // matching kind of attacker.
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;

                            if (tObject.mIsFlight)
                            {
                                // A living attacking flight scores ten points per victim level,
                                // for example 120 for a level-12 victim.
                                if (!tObject.mIsDead)
                                    tObject.GetScore(mFlight_Level * 10, true, mObject_NickName);

                                if (mAllyNum == 0)
                                {
                                    Singleton<CachedManager>.instance.mUserKilledByAI = tObject;
                                    Singleton<CachedManager>.instance.mUserKilledByNickName_String = tObject.mObject_NickName;

                                    Singleton<AnalyticsManager>.instance.CustomEvent(
                                        AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_AI, 0);
                                }
                            }
                            else
                            {
                                if (mAllyNum == 0)
                                {
                                    Singleton<CachedManager>.instance.mUserKilledByObject = tObject;
                                    Singleton<CachedManager>.instance.mUserKilledByNickName_String = tObject.mObject_NickName;

                                    Singleton<AnalyticsManager>.instance.CustomEvent(
                                        AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_Object, 0);
                                }
                            }

                            // A killed flight also shuts down its summoned subflights.
                            if (mSubFlight_Skill != null)
                            {
                                mSubFlight_Skill.DeActiveSkill_SubFlight();
                                mSubFlight_Skill.mIsActive = false;
                            }

                            if (mAllyNum == 0)
                            {
                                Singleton<SoundManager>.instance.Effect_Attack();
                                CameraShake.shakeCamera();
                            }

                            // Runs after the score and killer records are written. It sets
                            // mIsDestroy, so later hits are ignored.
                            DoDestroyAni();
                        }
                        else
                        {
                            mCurrentHP -= tDamage * 2;
                            DoHitAni();
                            mHPControl.RefreshGauge();

                            if (mAllyNum == 0)
                            {
                                Singleton<SoundManager>.instance.Effect_Attack();
                                CameraShake.shakeCamera();
                            }
                        }
                    }
                    // 실드 중인 경우
                    else if (mIsShield)
                    {
                        HitShield_Ani();

                        // The shield absorbs damage up to its remaining HP, and any overflow is
                        // not carried over to HP. Breaking the shield also stops its 15 s timer.
                        if (mCurrentShieldHP <= tDamage * 2)
                        {
                            mCurrentShieldHP = 0;

                            if (mShieldDuration != null)
                            {
                                StopCoroutine(mShieldDuration);
                                mShieldDuration = null;
                            }

                            DeActiveShield();
                        }
                        else
                        {
                            mCurrentShieldHP -= tDamage * 2;
                        }
                    }
                    // 돌격중인 경우
                    else if (mIsDash)
                    {

                    }

                    if (tAction != null)
                    {
                        tAction.Invoke();
                    }
                }
                else
                {

                    // 실드, 돌격기가 아닌 경우
                    if (!mIsShield && !mIsDash)
                    {
                        // Non-critical path: same outcomes as the critical branch, with the damage
                        // applied once instead of doubled.
                        if (mCurrentHP <= tDamage)
                        {
                            mCurrentHP = 0;
                            mHPControl.RefreshGauge();
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;

                            if (tObject.mIsFlight)
                            {
                                if (!tObject.mIsDead)
                                    tObject.GetScore(mFlight_Level * 10, true, mObject_NickName);

                                if (mAllyNum == 0)
                                {
                                    Singleton<CachedManager>.instance.mUserKilledByAI = tObject;
                                    Singleton<CachedManager>.instance.mUserKilledByNickName_String = tObject.mObject_NickName;

                                    Singleton<AnalyticsManager>.instance.CustomEvent(
                                        AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_AI, 0);
                                }
                            }
                            else
                            {
                                if (mAllyNum == 0)
                                {
                                    Singleton<CachedManager>.instance.mUserKilledByObject = tObject;
                                    Singleton<CachedManager>.instance.mUserKilledByNickName_String = tObject.mObject_NickName;

                                    Singleton<AnalyticsManager>.instance.CustomEvent(
                                        AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_Object, 0);
                                }
                            }

                            if (mSubFlight_Skill != null)
                            {
                                mSubFlight_Skill.DeActiveSkill_SubFlight();
                                mSubFlight_Skill.mIsActive = false;
                            }

                            if (mAllyNum == 0)
                            {
                                Singleton<SoundManager>.instance.Effect_Attack();
                                CameraShake.shakeCamera();
                            }

                            DoDestroyAni();
                        }
                        else
                        {
                            mCurrentHP -= tDamage;
                            DoHitAni();
                            mHPControl.RefreshGauge();

                            if (mAllyNum == 0)
                            {
                                Singleton<SoundManager>.instance.Effect_Attack();
                                CameraShake.shakeCamera();
                            }
                        }


                    }
                    // 실드 중인 경우
                    else if (mIsShield)
                    {
                        HitShield_Ani();

                        if (mCurrentShieldHP <= tDamage)
                        {
                            mCurrentShieldHP = 0;

                            if (mShieldDuration != null)
                            {
                                StopCoroutine(mShieldDuration);
                                mShieldDuration = null;
                            }

                            DeActiveShield();
                        }
                        else
                        {
                            mCurrentShieldHP -= tDamage;
                        }
                    }
                    // 돌격중인 경우
                    else if (mIsDash)
                    {

                    }

                    if (tAction != null)
                    {
                        tAction.Invoke();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves a body collision. Unlike HitDamage, there is no ally check and no critical roll. A
    /// survived hit to HP blocks further crash damage for 0.15 s.
    /// </summary>
    public override void HitCrashDamage(int tDamage, BaseGameObject tObject = null, System.Action tAction = null)
    {
        if (!mIsDestroy && !mIsAntiDamage && !mIsAntiCrashDamage)
        {
            // 실드, 돌격기가 아닌 경우
            if (!mIsShield && !mIsDash)
            {
                if (mCurrentHP <= tDamage)
                {
                    mCurrentHP = 0;
                    mHPControl.RefreshGauge();

                    if (tObject.mIsFlight)
                    {
                        if (!tObject.mIsDead)
                            tObject.GetScore(mFlight_Level * 10, true, mObject_NickName);

                        if (mAllyNum == 0)
                        {
                            // On a crash kill, the killer records are cleared and set only when
                            // the victim is ally 0.
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;

                            Singleton<CachedManager>.instance.mUserKilledByAI = tObject;
                            Singleton<CachedManager>.instance.mUserKilledByNickName_String =tObject.mObject_NickName;

                            Singleton<AnalyticsManager>.instance.CustomEvent(
                                AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_AI, 0);
                        }
                    }
                    else
                    {
                        if (mAllyNum == 0)
                        {
                            Singleton<CachedManager>.instance.mUserKilledByAI = null;
                            Singleton<CachedManager>.instance.mUserKilledByObject = null;

                            Singleton<CachedManager>.instance.mUserKilledByObject = tObject;
                            Singleton<CachedManager>.instance.mUserKilledByNickName_String =
                                tObject.mObject_NickName;

                            Singleton<AnalyticsManager>.instance.CustomEvent(
                                AnalyticsCode.InGame, AnalyticsCode.InGame_GameOver_Object, 0);
                        }
                    }
                    if (mSubFlight_Skill != null)
                    {
                        mSubFlight_Skill.DeActiveSkill_SubFlight();
                        mSubFlight_Skill.mIsActive = false;
                    }

                    if(mAllyNum == 0)
                    {
                        Singleton<SoundManager>.instance.Effect_Attack();
                        CameraShake.shakeCamera();
                    }
                        
                    DoDestroyAni();
                }
                else
                {
                    mCurrentHP -= tDamage;
                    mHPControl.RefreshGauge();
                    // DelayCrashDamage clears this flag again after 0.15 s.
                    mIsAntiCrashDamage = true;
                    DoHitAni();
                    StartCoroutine(DelayCrashDamage());

                    if (mAllyNum == 0)
                    {
                        Singleton<SoundManager>.instance.Effect_Attack();
                        CameraShake.shakeCamera();
                    }
                }
            }
            // 실드 중인 경우
            else if (mIsShield)
            {
                HitShield_Ani();

                // The shield path sets no crash delay, so every crash call drains the shield.
                if (mCurrentShieldHP <= tDamage)
                {
                    mCurrentShieldHP = 0;

                    if(mShieldDuration != null)
                    {
                        StopCoroutine(mShieldDuration);
                        mShieldDuration = null;
                    }

                    DeActiveShield();
                }
                else
                {
                    mCurrentShieldHP -= tDamage;
                }
            }
            // 돌격중인 경우
            else if (mIsDash)
            {

            }

            if (tAction != null)
            {
                tAction.Invoke();
            }
        }
    }

    // 실드 피격 체크
    public void HitShield_Ani()
    {
        // Starts the flash only while shielded and only when no flash is already running.
        if(mIsShield && mShieldHitDelay == null)
             mShieldHitDelay = StartCoroutine(ShieldHitTimer());
    }

    private IEnumerator ShieldHitTimer()
    {
        mShield_Effect[1].SetActive(true);
        yield return new WaitForSeconds(0.2f);
        mShield_Effect[1].SetActive(false);
        // Clearing the handle lets the next shield hit flash again.
        mShieldHitDelay = null;
    }

    // 실드 활성화
    public void ActiveShield()
    {
        // Activating a shield that is already up refills its HP but keeps the running 15 s timer,
        // because a new timer starts only when none exists.
        mIsShield = true;
        mShield_Effect[0].SetActive(true);
        mShield_Effect[1].SetActive(false);


        if (mShieldHitDelay != null) // 이미 확인이 완료 되었지만 중복 체크 방지용
        {
            StopCoroutine(mShieldHitDelay);
            mShieldHitDelay = null;
        }

        // Shield HP by grade: 60, 80, 100, 120.
        mCurrentShieldHP = 60 + (20 * mFlight_Grade);

        if (mShieldDuration == null) // 이미 확인이 완료 되었지만 중복 체크 방지용
        {
            mShieldDuration = StartCoroutine(ShieldDurationTimer());
        }
    }

    /// <summary>
    /// After 15 s, removes the shield and clears the handle so that the next ActiveShield can start
    /// a fresh timer.
    /// </summary>
    private IEnumerator ShieldDurationTimer()
    {
        yield return new WaitForSeconds(15f);
        DeActiveShield();

        // 중복 지속시간 체크 제거
        if(mShieldDuration != null)
            mShieldDuration = null;
    }

    // 실드 비활성화
    public void DeActiveShield()
    {
        // Leaves mShieldDuration untouched; the early-break paths in the hit methods stop that
        // timer themselves.
        mIsShield = false;
        mShield_Effect[0].SetActive(false);
        mShield_Effect[1].SetActive(false);

        if (mShieldHitDelay != null)
        {
            StopCoroutine(mShieldHitDelay);
            mShieldHitDelay = null;
        }

        mCurrentShieldHP = 0;
    }

    // 비행기가 돌진하는 메소드
    public void ActiveDash()
    {
        // A second dash while one is running is ignored.
        if (!mIsDash)
        {
            mIsDash = true;
            // Dash body damage by grade: 60, 90, 120, 150.
            mBodyDamage = 60 + (mFlight_Grade * 30);

            // Four times the global base speed, regardless of the flight's move speed rate.
            mMaxMoveSpeed = Singleton<StatData>.instance.Flight_BaseMoveSpeed * 4f;

            // Holds off missile fire for the length of the 0.4 s dash.
            mCurrentAttackSpeedTimer += 0.4f;
            StartCoroutine(DashTimer(0.4f));
            mSkill_EffectObject.SetActive(true);
            mSkill_Effect.Play_SpriteEffect(0.2f + (mFlight_Grade * 0.1f), false);
        }
    }

    private IEnumerator DashTimer(float tTime)
    {
        yield return new WaitForSeconds(tTime);
        DeActiveDash();
    }

    public void DeActiveDash()
    {
        mIsDash = false;
        // Restores body damage and speed with the same formulas as SetStat, so it picks up any
        // stat changes made during the dash.
        mBodyDamage = mStatData.BodyDamage[mSkillLevel[1]] + mStatData.UP_BodyDamage[mFlight_Grade];
        mMaxMoveSpeed = Singleton<StatData>.instance.Flight_BaseMoveSpeed * mMoveSpeedRate;
    }

    /// <summary>
    /// Opens a 0.3 s window, flagged by mBoom_Skill.mIsBoomActive.
    /// </summary>
    public void ActiveBoom()
    {
        mSkill_EffectObject.SetActive(true);
        mBoom_Skill.InitBoom();
        mBoom_Skill.mIsBoomActive = true;
        mSkill_Effect.Play_SpriteEffect(0.05f, false);
        StartCoroutine(BoomDeActiveTime());
    }

    private IEnumerator BoomDeActiveTime()
    {
        yield return new WaitForSeconds(0.3f);
        mBoom_Skill.mIsBoomActive = false;
    }

    public override void DoHitAni()
    {
        // mIsHitAni mirrors the animator flag; DoEndHitAni clears both.
        mObjectAnimator.SetBool("DoHitAni", true);
        mIsHitAni = true;
    }

    public override void DoEndHitAni()
    {
        mObjectAnimator.SetBool("DoHitAni", false);
        mIsHitAni = false;
    }

    private IEnumerator DelayCrashDamage()
    {
        // Reuses the cached 0.15 s wait.
        yield return mDelayCrash;
        mIsAntiCrashDamage = false;
    }

    /// <summary>
    /// Empty hooks in this class.
    /// </summary>
    public virtual void ContactWall()
    {
    }

    public virtual void TracingUser()
    {
    }

    #endregion
}
