/*
 * Blast area owned by a flight. While mIsBoomActive is set, a score object or an enemy flight
 * entering the trigger takes crash damage, and an enemy bullet is recycled. InitBoom must run
 * first to set the damage.
 */
using UnityEngine;



public class BoomSkill : MonoBehaviour
{
    
    public bool mIsBoomActive;
    public FlightObjectControl mParentFlight;

    public int mBoomDamage;

    public void InitBoom()
    {
        // Damage scales with the owner's grade: grade 0 gives 60, and grade 3 gives 60 + 90 = 150.
        mBoomDamage = 60 + mParentFlight.mFlight_Grade * 30;
    }

    private void OnTriggerEnter2D(Collider2D tCol)
    {
        if (mIsBoomActive)
        {
            if (tCol.gameObject.CompareTag("ScoreObject"))
            {
                tCol.gameObject.GetComponentInParent<ScoreObjectControl>().HitCrashDamage(mBoomDamage, mParentFlight);
            }
            else if (tCol.gameObject.CompareTag("Flight"))
            {
                if (tCol.gameObject.GetComponentInParent<FlightObjectControl>().mAllyNum != mParentFlight.mAllyNum)
                {
                    tCol.gameObject.GetComponentInParent<FlightObjectControl>().HitCrashDamage(mBoomDamage, mParentFlight);
                }
            }
            else if (tCol.gameObject.CompareTag("Bullet"))
            {
                if (tCol.gameObject.GetComponent<BulletControl>().mAllyNum != mParentFlight.mAllyNum)
                {
                    BulletManager.RecycleBullet(tCol.gameObject.GetComponent<BulletControl>());
                }
            }
        }
    }
}
