/*
 * Base for damageable game objects: it holds HP, damage, speed and critical stats, offers empty
 * virtual hooks for hits, scoring and hit animation that subclasses fill in, and gives concrete
 * helpers to toggle the collider and run a delayed callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class BaseGameObject : ObjectBase
{
    public int mBodyDamage;
    public int mMaxHP;
    public int mCurrentHP;
    public float mMaxMoveSpeed;

    public int mCritical;

    public string mObject_NickName;

    private WaitForSeconds mDelayCrash = new WaitForSeconds(0.2f);
    private WaitForSeconds mHitEffectFrame = new WaitForSeconds(0.15f);

    public bool mIsDestroy;
    /// <summary>
    /// Derived from HP on every read, so an overkill such as -5 HP also counts as dead.
    /// </summary>
    public bool mIsDead
    {
        get
        {
            return mCurrentHP <= 0;
        }
    }
    public bool mIsAntiDamage;
    public bool mIsAntiCrashDamage;

    public GameObject mHPGaugeObject;
    public HPGaugeObject mHPControl;
    public Image mHPGauge;
    public Image mHPLerpGauge;
    public Animator mObjectAnimator;
    public bool mIsHitAni;
    public Collider2D mCollider;
    public bool mIsFlight;
    private Coroutine mHitAniCoroutine;

    public int mCriticalNum;

    /// <summary>
    /// The default does nothing. tAllyNum is the attacker's side, and tAction is a callback the
    /// override may invoke, such as BulletControl's recycle call.
    /// </summary>
    public virtual void HitDamage(int tDamage, int tAllyNum, BaseGameObject tObject = null, System.Action tAction = null)
    {

    }

    public virtual void HitCrashDamage(int tDamage, BaseGameObject tObject = null, System.Action tAction = null)
    {

    }

    public virtual void DoRandomReset()
    {

    }

    public virtual void GetScore(int tExp, bool tIsFlight, string tName = null)
    {

    }

    public virtual void DoHitAni()
    {

    }

    public virtual void DoEndHitAni()
    {

    }


    public virtual void ColliderEnable()
    {
        mCollider.enabled = true;
    }

    public virtual void ColliderDisable()
    {
        mCollider.enabled = false;
    }

    /// <summary>
    /// Must be run through StartCoroutine. It waits tFloat seconds of scaled time, then calls
    /// tAction if one was given.
    /// </summary>
    public IEnumerator DelaySetAction(float tFloat, System.Action tAction = null)
    {
        yield return new WaitForSeconds(tFloat);
        if (tAction != null)
        {
            tAction();
        }
    }
}
