using UnityEngine;

/// <summary>
/// A destructible object of the map, one of five kinds. Bullets, lasers, the boom skill and rams
/// take its HP; at 0 whoever hit it gets its exp, and it comes back as a random kind at a random
/// place mResetTime seconds later. A plane that rams it takes its mBodyDamage.
/// </summary>
public class ScoreObjectControl : BaseGameObject
{
    public SpriteRenderer mSprite;
    public float mResetTime = 10f;

    static readonly string[] mKind_NickName = { "Crate", "Barrel", "Balloon", "Tower", "Airship" };
    static readonly int[] mKind_MaxHP = { 20, 40, 60, 100, 150 };
    static readonly int[] mKind_Exp = { 10, 15, 20, 30, 50 };
    static readonly int[] mKind_BodyDamage = { 10, 15, 20, 25, 30 };

    int mExp;

    void Start()
    {
        DoRandomReset();
    }

    public override void HitDamage(int tDamage, int tAllyNum, BaseGameObject tObject = null, System.Action tAction = null)
    {
        TakeDamage(tDamage, tObject);
        if (tAction != null)
        {
            tAction();
        }
    }

    public override void HitCrashDamage(int tDamage, BaseGameObject tObject = null, System.Action tAction = null)
    {
        TakeDamage(tDamage, tObject);
        if (tAction != null)
        {
            tAction();
        }
    }

    void TakeDamage(int tDamage, BaseGameObject tObject)
    {
        if (mIsDestroy)
        {
            return;
        }

        mCurrentHP -= tDamage;
        if (mCurrentHP > 0)
        {
            return;
        }

        mCurrentHP = 0;
        mIsDestroy = true;
        ColliderDisable();
        mSprite.enabled = false;
        if (tObject != null && !tObject.mIsDead)
        {
            tObject.GetScore(mExp, false, mObject_NickName);
        }
        StartCoroutine(DelaySetAction(mResetTime, DoRandomReset));
    }

    public override void DoRandomReset()
    {
        int tKind = Random.Range(0, mKind_NickName.Length);
        mObject_NickName = mKind_NickName[tKind];
        mMaxHP = mKind_MaxHP[tKind];
        mCurrentHP = mMaxHP;
        mExp = mKind_Exp[tKind];
        mBodyDamage = mKind_BodyDamage[tKind];
        mSprite.sprite = Singleton<CachedManager>.instance.mScoreObject_Sprite[tKind];
        mSprite.enabled = true;

        float tHalfX = Singleton<StatData>.instance.MapSize_X / 2f - 2f;
        float tHalfY = Singleton<StatData>.instance.MapSize_Y / 2f - 2f;
        CachedTransform.localPosition = new Vector2(Random.Range(-tHalfX, tHalfX), Random.Range(-tHalfY, tHalfY));

        mIsDestroy = false;
        ColliderEnable();
    }
}
