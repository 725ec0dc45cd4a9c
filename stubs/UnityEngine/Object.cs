// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour, coroutines and the serialization attributes.
// Not Unity: a plain scene of game objects that Engine runs; the members are the ones the
// scripts use. As in Unity, an Object compares equal to null once destroyed, and a component
// made with new (not added to a game object) is null too.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool mIsDestroyed;

        public virtual string name
        {
            get => mName;
            set => mName = value;
        }

        internal virtual bool IsAlive => !mIsDestroyed;

        public static implicit operator bool(Object tObject) => !(tObject is null) && tObject.IsAlive;

        public static bool operator ==(Object a, Object b)
        {
            bool tIsANull = !a;
            bool tIsBNull = !b;
            if (tIsANull || tIsBNull)
            {
                return tIsANull && tIsBNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Two references are equal here only when they are the same instance, so a destroyed
        /// object's Equals(null) gives false, unlike Unity, whose Equals treats a destroyed object
        /// and null as equal, as its == operator does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Destroys at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);

        /// <summary>The first component of that type on an active game object.</summary>
        public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string can be assigned here, unlike Unity, whose tag setter throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        internal bool mActiveSelf = true;
        internal Transform mTransform;
        internal readonly List<Component> mComponents = new List<Component>();

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            mTransform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Engine.sRoots.Add(this);
            foreach (Type tType in components)
            {
                if (!typeof(Transform).IsAssignableFrom(tType))
                {
                    AddComponent(tType);
                }
            }
        }

        public Transform transform => mTransform;
        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; !(t is null); t = t.mParent)
                {
                    if (!t.mGameObject.mActiveSelf)
                    {
                        return false;
                    }
                }
                return !mIsDestroyed;
            }
        }

        public void SetActive(bool value) => Engine.SetActive(this, value);
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (Component tComponent in mComponents)
            {
                if (tComponent is T tFound)
                {
                    return tFound;
                }
            }
            return default;
        }

        /// <summary>
        /// The walk up the parents does not check whether each game object is active, unlike Unity,
        /// whose default GetComponentInParent returns only components on active game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; !(t is null); t = t.mParent)
            {
                T tFound = t.mGameObject.GetComponent<T>();
                if (tFound != null)
                {
                    return tFound;
                }
            }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        internal override bool IsAlive => !mIsDestroyed && !(mGameObject is null) && !mGameObject.mIsDestroyed;

        public override string name
        {
            get => mGameObject is null ? base.name : mGameObject.name;
            set
            {
                if (mGameObject is null)
                {
                    base.name = value;
                }
                else
                {
                    mGameObject.name = value;
                }
            }
        }

        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject?.mTransform;
        public bool CompareTag(string tag) => mGameObject.CompareTag(tag);
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Transform parent => mParent;

        public int childCount => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];

        public Vector3 position
        {
            get => mParent is null ? m_LocalPosition : mParent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => mParent is null ? m_LocalRotation : mParent.rotation * m_LocalRotation;
            set => m_LocalRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }

        public Vector3 lossyScale => mParent is null ? m_LocalScale : Vector3.Scale(mParent.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 tPoint = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return mParent is null ? tPoint : mParent.TransformPoint(tPoint);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 tLocal = mParent is null ? position : mParent.InverseTransformPoint(position);
            Vector3 tPoint = Quaternion.Inverse(m_LocalRotation) * (tLocal - m_LocalPosition);
            return new Vector3(Divide(tPoint.x, m_LocalScale.x), Divide(tPoint.y, m_LocalScale.y), Divide(tPoint.z, m_LocalScale.z));
        }

        static float Divide(float a, float b) => b == 0f ? 0f : a / b;

        public void SetParent(Transform parent, bool worldPositionStays = true) => Engine.SetParent(this, parent, worldPositionStays);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        /// <summary>
        /// On a root transform, which has no parent list, this stub does nothing, unlike Unity,
        /// which also moves a root to the end of its scene's root order.
        /// </summary>
        public void SetAsLastSibling()
        {
            List<Transform> tSiblings = mParent?.mChildren;
            if (tSiblings != null && tSiblings.Remove(this))
            {
                tSiblings.Add(this);
            }
        }
    }

    /// <summary>
    /// Anchored at the parent's centre with a centred pivot, so anchoredPosition is the local
    /// position and the rect is sizeDelta around it.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }

        public Rect rect => new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y);

        public Vector2 offsetMin
        {
            get => anchoredPosition - m_SizeDelta / 2f;
            set => SetEdges(value, offsetMax);
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + m_SizeDelta / 2f;
            set => SetEdges(offsetMin, value);
        }

        void SetEdges(Vector2 tMin, Vector2 tMax)
        {
            m_SizeDelta = tMax - tMin;
            anchoredPosition = (tMin + tMax) / 2f;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Engine.OnEnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && IsAlive && mGameObject.activeInHierarchy;

        /// <summary>Called by Engine when this component stops taking part in the frame.</summary>
        internal virtual void OnEngineDisable()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableSent;
        internal Action mUpdate;
        internal Action mLateUpdate;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    /// <summary>Resumes the coroutine on the first frame the predicate is false.</summary>
    public sealed class WaitWhile
    {
        internal readonly Func<bool> mPredicate;

        public WaitWhile(Func<bool> predicate)
        {
            mPredicate = predicate;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mIsDone;
        internal int mResumeFrame;
        internal double mResumeTime;
        internal Func<bool> mWaitWhile;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, unlike Unity, whose HeaderAttribute keeps it in a
        /// readonly header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
