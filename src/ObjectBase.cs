using UnityEngine;

/// <summary>
/// Base of the game's scripts: the components they use most, looked up once and kept. A getter
/// gives null while its component is absent and looks again on the next call.
/// </summary>
public class ObjectBase : MonoBehaviour
{
    Transform m_CachedTransform;
    GameObject m_CachedGameObject;
    RectTransform m_CachedRectTransform;
    Animation m_CachedAnimation;
    CanvasGroup m_CachedCanvasGroup;

    public Transform CachedTransform
    {
        get
        {
            if (m_CachedTransform == null)
                m_CachedTransform = transform;
            return m_CachedTransform;
        }
    }

    public GameObject CachedGameObject
    {
        get
        {
            if (m_CachedGameObject == null)
                m_CachedGameObject = gameObject;
            return m_CachedGameObject;
        }
    }

    public RectTransform CachedRectTransform
    {
        get
        {
            if (m_CachedRectTransform == null)
                m_CachedRectTransform = GetComponent<RectTransform>();
            return m_CachedRectTransform;
        }
    }

    public Animation CachedAnimation
    {
        get
        {
            if (m_CachedAnimation == null)
                m_CachedAnimation = GetComponent<Animation>();
            return m_CachedAnimation;
        }
    }

    public CanvasGroup CachedCanvasGroup
    {
        get
        {
            if (m_CachedCanvasGroup == null)
                m_CachedCanvasGroup = GetComponent<CanvasGroup>();
            return m_CachedCanvasGroup;
        }
    }
}
