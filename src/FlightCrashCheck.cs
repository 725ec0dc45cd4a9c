/*
 * Passes 2D trigger contacts on to the owning FlightObjectControl and picks the reaction from the
 * other collider's tag. ScoreObject and Flight contacts trade body damage both ways, Coin contacts
 * collect the coin for the flight's ally number, and Wall and UserArea contacts call the flight's
 * own handlers. Nothing happens while the flight is destroyed or under crash-damage protection.
 */
using UnityEngine;

public class FlightCrashCheck : MonoBehaviour
{
    public FlightObjectControl mFlight;
    private void OnTriggerEnter2D(Collider2D tCol)
    {
        if (!mFlight.mIsDestroy && !mFlight.mIsAntiCrashDamage)
        {
            if (tCol.CompareTag("ScoreObject"))
            {

                // The other party is first stored on the flight and takes the flight's body
                // damage, then the flight takes the other's. The Flight branch below does the same
                // with another flight.
                mFlight.mCrashScoreObjectControl = tCol.GetComponentInParent<ScoreObjectControl>();
                mFlight.mCrashScoreObjectControl.HitCrashDamage(mFlight.mBodyDamage, mFlight);
                mFlight.HitCrashDamage(mFlight.mCrashScoreObjectControl.mBodyDamage, mFlight.mCrashScoreObjectControl);
            }
            else if (tCol.CompareTag("Flight"))
            {


                mFlight.mCrashFlightObjectControl = tCol.GetComponentInParent<FlightObjectControl>();
                mFlight.mCrashFlightObjectControl.HitCrashDamage(mFlight.mBodyDamage, mFlight);
                mFlight.HitCrashDamage(mFlight.mCrashFlightObjectControl.mBodyDamage, mFlight.mCrashFlightObjectControl);

            }
            else if (tCol.CompareTag("Coin"))
            {
                tCol.GetComponentInParent<CoinObjectControl>().Get_Coin(mFlight.mAllyNum);
            }
            else if (tCol.CompareTag("Wall"))
            {
                mFlight.ContactWall();
            }
            else if (tCol.CompareTag("UserArea"))
            {
                mFlight.TracingUser();
            }
        }

    }
}
