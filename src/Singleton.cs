/*
 * Returns the cached instance of T, or else searches the scene for one and caches it. When none
 * exists it logs an error and returns null.
 */
using UnityEngine;

public class Singleton<T> : ObjectBase where T : Singleton<T>
{
    private static T m_instance;

    public static T instance
    {
        get
        {
            if (m_instance) return m_instance;

            m_instance = FindObjectOfType(typeof(T)) as T;
            if (!m_instance)
                Debug.LogError("Singleton null error");

            return m_instance;
        }
    }
}
