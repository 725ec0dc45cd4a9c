/*
 * Caches its own transform and a fixed offset at start; the per-frame update does nothing.
 */
using UnityEngine;

public class CameraCotrol : MonoBehaviour
{
    private Transform mCamera;

    public Transform mpActor;

    private Vector3 mActorVec;

    private void Start()
    {
        mCamera = transform;

        mActorVec = new Vector3(0, -10);
    }

    private void Update()
    {
    }
}
