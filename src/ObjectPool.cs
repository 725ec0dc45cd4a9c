using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses spawned objects. Spawn takes a recycled instance of the prefab when there is one and
/// instantiates Resources.Load&lt;GameObject&gt;(prefabName) otherwise, then places and shows it.
/// Recycle hides an instance and keeps it for the next Spawn of its prefab.
/// </summary>
public static class ObjectPool
{
    static Dictionary<string, Stack<GameObject>> mRecycledObjects = new Dictionary<string, Stack<GameObject>>();
    static Dictionary<GameObject, string> mPrefabNames = new Dictionary<GameObject, string>();

    public static T Spawn<T>(string tPrefabName, Vector3 tPosition, Transform tParent = null) where T : Component
    {
        GameObject tObject = null;
        Stack<GameObject> tRecycled;
        if (mRecycledObjects.TryGetValue(tPrefabName, out tRecycled))
        {
            while (tObject == null && tRecycled.Count > 0)
            {
                tObject = tRecycled.Pop();
            }
        }
        if (tObject == null)
        {
            tObject = Object.Instantiate(Resources.Load<GameObject>(tPrefabName));
            mPrefabNames[tObject] = tPrefabName;
        }

        tObject.transform.SetParent(tParent, false);
        tObject.transform.position = tPosition;
        tObject.SetActive(true);
        return tObject.GetComponent<T>();
    }

    /// <summary>
    /// An instance that is already hidden stays recycled once.
    /// </summary>
    public static void Recycle(Component tComponent)
    {
        GameObject tObject = tComponent.gameObject;
        string tPrefabName;
        if (!tObject.activeSelf || !mPrefabNames.TryGetValue(tObject, out tPrefabName))
        {
            return;
        }

        tObject.SetActive(false);
        Stack<GameObject> tRecycled;
        if (!mRecycledObjects.TryGetValue(tPrefabName, out tRecycled))
        {
            tRecycled = new Stack<GameObject>();
            mRecycledObjects[tPrefabName] = tRecycled;
        }
        tRecycled.Push(tObject);
    }
}
