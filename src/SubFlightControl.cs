/*
 * Runs a timed skill that shows up to four satellite craft around a parent flight, spins them as a
 * group and fires bullets from each one on a cooldown. ActiveSkill_SubFlight resets and places the
 * craft by grade, starts the countdown coroutine if none is running, and starts Skill_Duration.
 * Skill_Duration holds mIsActive true for the given time, then calls DeActiveSkill_SubFlight.
 * While mIsActive is true, Update fires whenever the timer reaches zero, spins the holder and
 * keeps each shown craft facing the parent's heading. Grades 0 to 3 are the handled range.
 */
using UnityEngine;
using System.Collections;

public class SubFlightControl : ObjectBase {
    public int mMaxHP = 120;
    public int mAllyNum;
    public int mCurrentHP;

    public int mMissileDamage = 15;
    public int mBodyDamage = 30;

    public float mAttackCoolTime = 1.0f;
    public int mCritical = 15;

    public int mSkillGrade;
    public Transform[] mSubFlight_Trans = new Transform[4];
    public Transform mSubFlight_FireDir;
    public Vector3 mSubFlight_FireDir_Vec;

    public Vector3 mRotateSpeed = new Vector3(0, 0, 1);

    public bool mIsActive;

    public FlightObjectControl mParentFlight;
    public Transform mParentFlight_Trans;
    public Transform mParentHeadTrans;

    protected float mCurrentAttackSpeedTimer = 0;

    /// <summary>
    /// DoFireAttack refills the timer. With mAttackCoolTime 1.0, the next shot comes after about
    /// one second of game time.
    /// </summary>
    protected bool mIsCanAttack {
        get
        {
            return mCurrentAttackSpeedTimer <= 0;
        }
    }

    protected Coroutine mAttackCooltimeCheckCoroutine;

    /// <summary>
    /// Counts down only while active, using GameManager.mGameDeltaTime. The clamp at 0 stops the
    /// timer from going negative: a timer of 0.1 with a delta of 0.3 becomes 0.
    /// </summary>
    protected IEnumerator AttackCooltimeCheckUpdate()
    {
        while (true)
        {
            if (mIsActive && mCurrentAttackSpeedTimer > 0)
            {
                mCurrentAttackSpeedTimer = Mathf.Max(mCurrentAttackSpeedTimer - GameManager.mGameDeltaTime, 0); 
            }

            yield return null;
        }
    }

    #region Init
    /// <summary>
    /// Needs mParentFlight set, since grade and ally number are copied from it. Hiding all four
    /// craft lets SetFlightTrans show exactly the ones the grade calls for.
    /// </summary>
    public void InitSubFlight()
    {
        mSkillGrade = mParentFlight.mFlight_Grade;
        mAllyNum = mParentFlight.mAllyNum;

        CachedTransform.localRotation = Quaternion.identity;

        for (int i = 0; i < 4; i++)
        {
            mSubFlight_Trans[i].localRotation = Quaternion.identity;
            Util.CachedGameObject(mSubFlight_Trans[i]).SetActive(false);
        }
    }

    /// <summary>
    /// InitSubFlight must run before SetFlightTrans, because SetFlightTrans reads the mSkillGrade
    /// it sets. Each call starts its own Skill_Duration, and an earlier one still waiting ends the
    /// skill at its own time.
    /// </summary>
    public void ActiveSkill_SubFlight(float tTime)
    {
        InitSubFlight();
        SetFlightTrans();

        if (mAttackCooltimeCheckCoroutine == null)
        {
            mAttackCooltimeCheckCoroutine = StartCoroutine(AttackCooltimeCheckUpdate());
        }

        StartCoroutine(Skill_Duration(tTime));
    }

    /// <summary>
    /// Clearing the handle lets the next activation start a fresh countdown.
    /// mCurrentAttackSpeedTimer is left as it is, so any remaining cooldown carries into the next
    /// activation.
    /// </summary>
    public void DeActiveSkill_SubFlight()
    {
        InitSubFlight();

        if(mAttackCooltimeCheckCoroutine != null)
        {
            StopCoroutine(mAttackCooltimeCheckCoroutine);
        }
        mAttackCooltimeCheckCoroutine = null;
    }
    #endregion

    IEnumerator Skill_Duration(float tTime)
    {
        mIsActive = true;

        // WaitForSeconds uses Unity's scaled time, not mGameDeltaTime.
        yield return new WaitForSeconds(tTime);

        mIsActive = false;

        DeActiveSkill_SubFlight();
    }

    /// <summary>
    /// Grade n shows n+1 craft about one unit from the centre; grade 3 puts four at the cardinal
    /// points. Any other grade shows none.
    /// </summary>
    void SetFlightTrans()
    {
        switch (mSkillGrade)
        {
            case 0:
                Util.CachedGameObject(mSubFlight_Trans[0]).SetActive(true);

                mSubFlight_Trans[0].localPosition = new Vector2(0, 1);
                break;
            case 1:
                Util.CachedGameObject(mSubFlight_Trans[0]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[1]).SetActive(true);
                mSubFlight_Trans[0].localPosition = new Vector2(0, 1);
                mSubFlight_Trans[1].localPosition = new Vector2(0, -1);
                break;
            case 2:
                Util.CachedGameObject(mSubFlight_Trans[0]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[1]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[2]).SetActive(true);
                mSubFlight_Trans[0].localPosition = new Vector2(0, 1);
                mSubFlight_Trans[1].localPosition = new Vector2(0.75f, -0.75f);
                mSubFlight_Trans[2].localPosition = new Vector2(-0.75f, -0.75f);
                break;
            case 3:
                Util.CachedGameObject(mSubFlight_Trans[0]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[1]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[2]).SetActive(true);
                Util.CachedGameObject(mSubFlight_Trans[3]).SetActive(true);
                mSubFlight_Trans[0].localPosition = new Vector2(0, 1);
                mSubFlight_Trans[1].localPosition = new Vector2(1, 0);
                mSubFlight_Trans[2].localPosition = new Vector2(0, -1);
                mSubFlight_Trans[3].localPosition = new Vector2(-1, 0);
                break;
        }
    }

    void Update()
    {
        if (mIsActive)
        {
            if (mIsCanAttack)
            {
                DoFireAttack();
            }

            // Spins the whole formation by mRotateSpeed each frame, so the spin rate depends on
            // frame rate.
            CachedTransform.Rotate(mRotateSpeed);
            // The loop bound matches the number of craft SetFlightTrans shows. Each craft's up
            // axis points from the parent's position to its head, so it faces the parent's heading
            // while the formation turns.
            for (int i = 0; i < mSkillGrade + 1; i++)
            {
                mSubFlight_Trans[i].rotation = Quaternion.LookRotation(Vector3.forward, mParentHeadTrans.position - mParentFlight_Trans.position);
            }
        }
    }

    public void SetFireDirection()
    {
        // The vector is not normalized, and every craft fires along this one direction measured
        // from craft 0.
        mSubFlight_FireDir_Vec = mSubFlight_FireDir.position - mSubFlight_Trans[0].position;
    }

    public void DoFireAttack()
    {
        SetFireDirection();
        // Firing happens only at a timer of 0, because of the clamp, so adding here sets the timer
        // to exactly mAttackCoolTime.
        mCurrentAttackSpeedTimer += mAttackCoolTime;

        // Spawns one bullet from each shown craft's position, all with the same damage and
        // direction.
        switch (mSkillGrade)
        {
            case 0:
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[0].position, mParentFlight);
                break;
            case 1:
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[0].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[1].position, mParentFlight);
                break;
            case 2:
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[0].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[1].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[2].position, mParentFlight);
                break;
            case 3:
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[0].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[1].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[2].position, mParentFlight);
                BulletManager.SpawnBullet(0, mAllyNum, mMissileDamage, 4, 18, mSubFlight_FireDir_Vec, mSubFlight_Trans[3].position, mParentFlight);
                break;
        }
    }
}
