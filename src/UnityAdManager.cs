using UnityEngine;

/// <summary>
/// The Unity Ads side of AdvertiseManager. The game shows its ads through GoogleAdManager, so
/// nothing here is called.
/// </summary>
public class UnityAdManager : MonoBehaviour
{
}
