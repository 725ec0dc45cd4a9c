/*
 * Keeps the camera at the target's position plus mOffset. It snaps there when a target is set and
 * eases toward it in every LateUpdate.
 */
using UnityEngine;

public class CameraFollowObject : Singleton<CameraFollowObject>
{
    public Transform mTargetTransform;
    public Vector3 mOffset;
    public void SetTarget(Transform tTarget, bool tWithFollowTarget = true)
    {
        mTargetTransform = tTarget;
        if (tWithFollowTarget)
        {
            FollowTarget(tTarget.position + mOffset, false);
        }
    }

    private void LateUpdate()
    {
        if (mTargetTransform == null)
        {
            return;
        }

        FollowTarget(mTargetTransform.position + mOffset, true);
    }

    public void FollowTarget(Vector3 tTargetPosition, bool tIsLerp)
    {
        if (tIsLerp)
        {
            // Each frame closes a fraction of the remaining gap equal to 3 × delta time, e.g. 5%
            // at a 1/60 s step.
            CachedTransform.position = Vector3.Lerp(CachedTransform.position, tTargetPosition, GameManager.mGameDeltaTime * 3.0f);
        }
        else
        {
            CachedTransform.position = tTargetPosition;
        }
    }
}
