using UnityEngine;

/// <summary>
/// Component lookups for objects that are not ObjectBase scripts themselves.
/// </summary>
public static class Util
{
    public static RectTransform CachedRectTransform(GameObject tObject)
    {
        return tObject.GetComponent<RectTransform>();
    }

    public static GameObject CachedGameObject(Transform tTransform)
    {
        return tTransform.gameObject;
    }
}
