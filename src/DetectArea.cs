/*
 * Holds a link to the flight this detection area belongs to.
 */
using UnityEngine;

public class DetectArea : MonoBehaviour
{
    public FlightObjectControl mParentActorControl;


}
