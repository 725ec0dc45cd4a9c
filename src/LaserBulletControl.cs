/*
 * Drives a pooled laser projectile. InitBullet sets owner, speed, grade-based damage and scale,
 * and starts a sprite animation. BulletFire sets the direction and starts a six-second life, after
 * which the bullet stops, fades over six steps and hands itself to
 * BulletManager.RecycleLaserBullet. While alive it moves each frame and damages score objects and
 * flights it touches.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using TMPro;
using DG.Tweening;


public class LaserBulletControl : ObjectBase
{
    #region Field
    bool mThisActive;
    public bool mOnFire;

    public int mAllyNum;
    public int mBulletDamage;
    public float mBulletSpeed;

    public FlightObjectControl mpCaster;

    public SpriteRenderer mpSprite;

    Vector2 mDirection;

    public SpriteRenderer mEffectImg;
    public List<Sprite> mEffect_Sprite = new List<Sprite>();
    public WaitForSeconds mWaitFrame;
    Coroutine EffectCoroutine;
    #endregion

    #region FrameFunction
    void Update()
    {
        if(mThisActive == true)
        {
            if (mOnFire == true)
            {
                // Translating in world space keeps the rotation set in BulletFire from turning the
                // movement direction.
                CachedTransform.Translate(mDirection * mBulletSpeed * GameManager.mGameDeltaTime, Space.World);
            }
        }
    }
    #endregion

    #region InitBullet
    public void InitBullet(int tAllyNum, int tGrade, float tBulletSpeed, FlightObjectControl tCaster)
    {
        mAllyNum = tAllyNum;
        mBulletSpeed = tBulletSpeed;
        mpCaster = tCaster;
        mThisActive = true;

        mEffectImg.sprite = mEffect_Sprite[0];

        mpSprite.color = Color.white;

        // Grades 0 to 3 raise damage by 30 and scale by 0.75 per step; any other grade keeps the
        // damage and scale left from the previous use.
        switch(tGrade)
        {
            case 0: //Default      
            mBulletDamage = 60;
            CachedTransform.localScale = new Vector3(4.5f, 4.5f, 4.5f);
            break;

            case 1: //BRAVO
            mBulletDamage = 90;
            CachedTransform.localScale = new Vector3(5.25f, 5.25f, 5.25f);
            break;

            case 2: //GAMMA
            mBulletDamage = 120;
            CachedTransform.localScale = new Vector3(6f, 6f, 6f);
            break;

            case 3: //DELTA
            mBulletDamage = 150;
            CachedTransform.localScale = new Vector3(6.75f, 6.75f, 6.75f);
            break;
        }

        // The stored handle stops a second animation loop from starting when a bullet is
        // initialized again while one is still running; FireBulletLife clears it so the next use
        // starts a fresh loop.
        if(EffectCoroutine == null)
        {
            EffectCoroutine = StartCoroutine(EffectPlay());
        }
    }
    #endregion

    #region BulletFire
    public void BulletFire(Vector2 tDir)
    {
        mDirection = tDir.normalized;
        // LookRotation with forward as the view axis turns the sprite's up axis toward the travel
        // direction in the 2D plane.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, mDirection);
        mOnFire = true;
        StartCoroutine(FireBulletLife());
    }
    #endregion

    #region FireBulletLife
    IEnumerator FireBulletLife()
    {
        yield return new WaitForSeconds(6f);

        mThisActive = false;

        if(EffectCoroutine != null)
        {
            StopCoroutine(EffectCoroutine);
            EffectCoroutine = null;
        }

        // Six steps of 0.1 seconds each grow the scale by 1.1 per step, about 1.77 times overall,
        // and set alpha to 1, 0.8, 0.6, 0.4, 0.2 and 0.
        for(int i = 0; i < 6; i++)
        {
            CachedTransform.localScale *= 1.1f;
            mpSprite.color = new Color(1, 1, 1, 1 - (i * 0.2f));
            yield return new WaitForSeconds(0.1f);
        }

        BulletManager.RecycleLaserBullet(this);
    }
    #endregion

    #region EffectPlay
    IEnumerator EffectPlay()
    {
        while(mThisActive == true)
        {
            for(int i = 0; i < mEffect_Sprite.Count; i++)
            {
                mEffectImg.sprite = mEffect_Sprite[i];
                yield return mWaitFrame;
            }
        }
    }
    #endregion

    #region OnTriggerEnter2D
    /// <summary>
    /// The handler does not check mThisActive, so contacts during the fade still apply damage.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.CompareTag("ScoreObject"))
        {
            ScoreObjectControl tScoreObject = col.gameObject.GetComponentInParent<ScoreObjectControl>();
            tScoreObject.HitDamage(mBulletDamage, mAllyNum, mpCaster, null);
        }
        else if (col.gameObject.CompareTag("Flight") == true)
        {
            FlightObjectControl tFlight = col.gameObject.GetComponentInParent<FlightObjectControl>();
            tFlight.HitDamage(mBulletDamage, mAllyNum, mpCaster, null);
        }
    }
    #endregion
}
