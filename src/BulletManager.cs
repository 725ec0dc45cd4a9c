/*
 * Static entry points for spawning and recycling pooled bullets and laser bullets, with every live
 * one tracked in lists on the singleton instance. Spawn takes an object from ObjectPool,
 * initialises it, fires it and records it. Recycle removes it from its list before handing it back
 * to the pool, so each spawn should be matched by one recycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : Singleton<BulletManager>
{
    public int mBulletType;
    public int mBulletAllyNum;
    public float mBulletSpeed;

    public Vector2 mBulletDir;



    public List<BulletControl> mTotalBulletList = new List<BulletControl>();
    public List<LaserBulletControl> mTotalLaserBulletList = new List<LaserBulletControl>();

    public static void SpawnBullet(int tBulletType, int tBulletAlly, int tBulletDamage, int tGrade, float tBulletSpeed, Vector2 tBulletDir, Vector3 tCasterVector, FlightObjectControl tCaster)
    {
        var tBullet = ObjectPool.Spawn<BulletControl>("@Bullet", tCasterVector);
        tBullet.InitBullet(tBulletType, tBulletAlly, tBulletDamage, tGrade, tBulletSpeed, tCaster);
        // Ally 0 gets the user bullet sprite, and any other ally number gets the AI sprite.
        if (tBulletAlly != 0)
        {
            tBullet.mpSprite.sprite = Singleton<CachedManager>.instance.mAIBullet_Sprite[0];
        }
        else
        {
            tBullet.mpSprite.sprite = Singleton<CachedManager>.instance.mUserBullet_Sprite[0];
        }
        // Firing starts the bullet's lifetime coroutine before the bullet is added to the list.
        tBullet.BulletFire(tBulletDir);
        Singleton<BulletManager>.instance.mTotalBulletList.Add(tBullet);
    }

    public static void RecycleBullet(BulletControl tBulletObject)
    {
        Singleton<BulletManager>.instance.mTotalBulletList.Remove(tBulletObject);
        ObjectPool.Recycle(tBulletObject);
    }

    public static void SpawnLaserBullet(int tBulletAlly, int tGrade, float tBulletSpeed, Vector2 tBulletDir, Vector3 tCasterVector, FlightObjectControl tCaster)
    {
        var tLaserBullet = ObjectPool.Spawn<LaserBulletControl>("@LaserBullet", tCasterVector);
        tLaserBullet.InitBullet(tBulletAlly, tGrade, tBulletSpeed, tCaster);
        tLaserBullet.BulletFire(tBulletDir);
        Singleton<BulletManager>.instance.mTotalLaserBulletList.Add(tLaserBullet);
    }

    public static void RecycleLaserBullet(LaserBulletControl tLaserBulletObject)
    {
        Singleton<BulletManager>.instance.mTotalLaserBulletList.Remove(tLaserBulletObject);
        ObjectPool.Recycle(tLaserBulletObject);
    }
}
