/*
 * Pooled projectile. InitBullet sets its stats and grade scale, BulletFire aims it and starts its
 * lifetime, and Update moves it in world space each frame. After 1.4 seconds it stops moving and
 * dealing damage, swells and fades over six steps, then returns itself to BulletManager. A hit on
 * a score object recycles it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletControl : ObjectBase
{
    /// <summary>
    /// Cleared when the lifetime ends, so a fading bullet neither moves nor triggers hits.
    /// </summary>
    private bool mThisActive;
    public bool mOnFire;

    public int mAllyNum; 
    public int mBulletType;
    public int mBulletDamage;
    public float mBulletSpeed;                                               

    public FlightObjectControl mpCaster;
    public SpriteRenderer mpSprite;

    private Vector2 mDirection;



    private void Update()
    {
        if (mThisActive && mOnFire)
        {
            CachedTransform.Translate(mDirection * mBulletSpeed * GameManager.mGameDeltaTime, Space.World);
        }
    }

    public void InitBullet(int tBulletType, int tAllyNum, int tBulletDamage, int tGrade, float tBulletSpeed, FlightObjectControl tCaster)
    {
        mBulletType = tBulletType;
        mAllyNum = tAllyNum;
        mBulletDamage = tBulletDamage;
        mBulletSpeed = tBulletSpeed;

        mpCaster = tCaster;

        mThisActive = true;
        mpSprite.color = Color.white;
        // Grades 0-3 grow the bullet by 0.2 per grade, and grade 4 shrinks it to 0.7. Any other
        // grade keeps whatever scale the pooled object already had.
        switch (tGrade)
        {
            case 0:
                CachedTransform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case 1:
                CachedTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
            case 2:
                CachedTransform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                break;
            case 3:
                CachedTransform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                break;
            case 4:
                CachedTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                break;
        }
    }

    public void BulletFire(Vector2 tDir)
    {
        mDirection = tDir.normalized;
        // LookRotation about the forward axis turns the sprite's up direction toward the direction
        // of travel.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, mDirection);
        mOnFire = true;
        StartCoroutine(FireBulletLife());
    }

    IEnumerator FireBulletLife()
    {
        yield return new WaitForSeconds(1.4f);
        mThisActive = false;
        for (var i = 0; i < 6; i++)
        {
            CachedTransform.localScale *= 1.1f;
            // Alpha steps through 1, 0.8, 0.6, 0.4, 0.2 and 0 over the six passes, while scale
            // grows 10% per pass.
            mpSprite.color = new Color(1, 1, 1, 1 - (i * 0.2f));
            yield return new WaitForSeconds(0.1f);
        }
        BulletManager.RecycleBullet(this);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (mThisActive)
        {

            if (col.gameObject.CompareTag("ScoreObject"))
            {
                col.gameObject.GetComponentInParent<ScoreObjectControl>().HitDamage(mBulletDamage, mAllyNum, mpCaster);
                BulletManager.RecycleBullet(this);
            }
            else if (col.gameObject.CompareTag("Flight"))
            {
                // Recycling is passed to the flight as a callback, so this bullet is returned only
                // if that flight's HitDamage invokes it.
                col.gameObject.GetComponentInParent<FlightObjectControl>().HitDamage(mBulletDamage, mAllyNum, mpCaster, ()=> 
                {
                    BulletManager.RecycleBullet(this);
                });
            }
        }
    }

}
