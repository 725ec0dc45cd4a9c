using UnityEngine;

public class DetectArea : MonoBehaviour
{
    public ActorControl mParentActorControl;


}
