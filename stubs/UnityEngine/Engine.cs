// Stand-in for the Unity engine's player loop (UnityEngine). Not Unity: Engine keeps the scene,
// runs one frame per Step at a fixed time step and calls the scripts' messages by name as Unity
// does: Awake and OnEnable on activation, Start before the first Update, Update, coroutines,
// LateUpdate, OnDisable, OnTriggerEnter2D for 2D trigger contacts, OnApplicationPause and
// OnApplicationQuit. Step, Run, SendApplicationPause and isQuitting are the host's handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed time step of one frame: Application.targetFrameRate of the game, 60.</summary>
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> sRoots = new List<GameObject>();
        internal static double sTime;
        internal static int sFrame;
        static bool sIsQuitting;
        static List<Coroutine> sCoroutines = new List<Coroutine>();
        static List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
        static List<KeyValuePair<Object, double>> sDestroyQueue = new List<KeyValuePair<Object, double>>();
        static HashSet<(Collider2D, Collider2D, int, int)> sContacts = new HashSet<(Collider2D, Collider2D, int, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>True once Application.Quit ran; the host stops stepping then.</summary>
        public static bool isQuitting => sIsQuitting;

        #region Frame
        /// <summary>Runs one frame: triggers, Start, Update, animators, coroutines, LateUpdate, destroys.</summary>
        public static void Step()
        {
            sFrame++;
            sTime += FrameTime;

            var tBehaviours = new List<MonoBehaviour>();
            var tAnimators = new List<Animator>();
            var tColliders = new List<Collider2D>();
            foreach (GameObject tRoot in sRoots.ToArray())
            {
                Collect(tRoot, tBehaviours, tAnimators, tColliders);
            }

            StepTriggers(tColliders);
            RunPendingStarts();
            foreach (MonoBehaviour tBehaviour in tBehaviours)
            {
                if (tBehaviour.mStarted && tBehaviour.mUpdate != null && tBehaviour.isActiveAndEnabled)
                {
                    Call(tBehaviour.mUpdate);
                }
            }
            foreach (Animator tAnimator in tAnimators)
            {
                tAnimator.Tick();
            }
            StepCoroutines();
            foreach (MonoBehaviour tBehaviour in tBehaviours)
            {
                if (tBehaviour.mStarted && tBehaviour.mLateUpdate != null && tBehaviour.isActiveAndEnabled)
                {
                    Call(tBehaviour.mLateUpdate);
                }
            }
            RunDestroyQueue();
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        /// <summary>Runs as many frames as fit in the seconds given.</summary>
        public static void Run(float seconds)
        {
            int tFrames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < tFrames && !sIsQuitting; i++)
            {
                Step();
            }
        }

        /// <summary>What the device does when the app goes to the background (true) or comes back.</summary>
        public static void SendApplicationPause(bool pause)
        {
            SendToAll("OnApplicationPause", pause);
            if (pause)
            {
                PlayerPrefs.Save();
            }
        }

        internal static void Quit()
        {
            if (!sIsQuitting)
            {
                // Only OnApplicationQuit is sent here; Unity then also tears the scene down, so
                // scripts also get OnDisable and OnDestroy.
                SendToAll("OnApplicationQuit", null);
                PlayerPrefs.Save();
                sIsQuitting = true;
            }
        }

        static void Collect(GameObject tObject, List<MonoBehaviour> tBehaviours, List<Animator> tAnimators, List<Collider2D> tColliders)
        {
            if (!tObject.mActiveSelf)
            {
                return;
            }
            foreach (Component tComponent in tObject.mComponents)
            {
                if (tComponent is MonoBehaviour tBehaviour)
                {
                    tBehaviours.Add(tBehaviour);
                }
                else if (tComponent is Animator tAnimator)
                {
                    tAnimators.Add(tAnimator);
                }
                else if (tComponent is Collider2D tCollider)
                {
                    tColliders.Add(tCollider);
                }
            }
            foreach (Transform tChild in tObject.mTransform.mChildren.ToArray())
            {
                Collect(tChild.mGameObject, tBehaviours, tAnimators, tColliders);
            }
        }

        static void RunPendingStarts()
        {
            while (sPendingStart.Count > 0)
            {
                MonoBehaviour[] tPending = sPendingStart.ToArray();
                sPendingStart.Clear();
                foreach (MonoBehaviour tBehaviour in tPending)
                {
                    if (!tBehaviour.mStarted && tBehaviour.isActiveAndEnabled)
                    {
                        tBehaviour.mStarted = true;
                        Send(tBehaviour, "Start", null);
                    }
                }
            }
        }

        static void RunDestroyQueue()
        {
            var tDue = sDestroyQueue.FindAll(tEntry => tEntry.Value <= sTime + 1E-06);
            sDestroyQueue.RemoveAll(tEntry => tEntry.Value <= sTime + 1E-06);
            foreach (var tEntry in tDue)
            {
                DestroyNow(tEntry.Key);
            }
        }

        static void SendToAll(string tMessage, object tArgument)
        {
            var tBehaviours = new List<MonoBehaviour>();
            foreach (GameObject tRoot in sRoots.ToArray())
            {
                Collect(tRoot, tBehaviours, new List<Animator>(), new List<Collider2D>());
            }
            foreach (MonoBehaviour tBehaviour in tBehaviours)
            {
                if (tBehaviour.isActiveAndEnabled)
                {
                    Send(tBehaviour, tMessage, tArgument);
                }
            }
        }
        #endregion

        #region Messages
        static MethodInfo FindMessage(Type tType, string tName)
        {
            if (sMessages.TryGetValue((tType, tName), out MethodInfo tFound))
            {
                return tFound;
            }
            for (Type t = tType; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo tMethod in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (tMethod.Name == tName && tMethod.GetParameters().Length <= 1)
                    {
                        tFound = tMethod;
                        break;
                    }
                }
                if (tFound != null)
                {
                    break;
                }
            }
            sMessages[(tType, tName)] = tFound;
            return tFound;
        }

        /// <summary>Calls the message if the script has it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour tBehaviour, string tName, object tArgument)
        {
            MethodInfo tMethod = FindMessage(tBehaviour.GetType(), tName);
            if (tMethod == null)
            {
                return;
            }
            try
            {
                tMethod.Invoke(tBehaviour, tMethod.GetParameters().Length == 0 ? null : new[] { tArgument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        /// <summary>Calls the method on every script of the game object, as an animation event does.</summary>
        internal static void SendMessage(GameObject tObject, string tName)
        {
            // A name that no script on the object defines is silently ignored here, whereas
            // Unity's SendMessage, by default, logs an error when no receiver is found.
            foreach (Component tComponent in tObject.mComponents.ToArray())
            {
                if (tComponent is MonoBehaviour tBehaviour)
                {
                    Send(tBehaviour, tName, null);
                }
            }
        }

        static void Call(Action tAction)
        {
            try
            {
                tAction();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static Action FrameDelegate(MonoBehaviour tBehaviour, string tName)
        {
            MethodInfo tMethod = FindMessage(tBehaviour.GetType(), tName);
            return tMethod == null || tMethod.GetParameters().Length != 0 ? null : (Action)tMethod.CreateDelegate(typeof(Action), tBehaviour);
        }
        #endregion

        #region Activation
        internal static void SetActive(GameObject tObject, bool tValue)
        {
            if (tObject.mActiveSelf == tValue || tObject.mIsDestroyed)
            {
                return;
            }
            bool tWasActive = tObject.activeInHierarchy;
            tObject.mActiveSelf = tValue;
            ChangedActivity(tObject, tWasActive);
        }

        static void ChangedActivity(GameObject tObject, bool tWasActive)
        {
            bool tIsActive = tObject.activeInHierarchy;
            if (!tWasActive && tIsActive)
            {
                Activate(tObject);
            }
            else if (tWasActive && !tIsActive)
            {
                Deactivate(tObject);
            }
        }

        /// <summary>The object and the children under it that are active themselves.</summary>
        static void Subtree(GameObject tObject, List<GameObject> tList)
        {
            tList.Add(tObject);
            foreach (Transform tChild in tObject.mTransform.mChildren)
            {
                if (tChild.mGameObject.mActiveSelf)
                {
                    Subtree(tChild.mGameObject, tList);
                }
            }
        }

        static void Activate(GameObject tObject)
        {
            var tObjects = new List<GameObject>();
            Subtree(tObject, tObjects);
            foreach (GameObject tEach in tObjects)
            {
                foreach (Component tComponent in tEach.mComponents.ToArray())
                {
                    if (tComponent is MonoBehaviour tBehaviour && tEach.activeInHierarchy)
                    {
                        Wake(tBehaviour);
                    }
                }
            }
        }

        static void Wake(MonoBehaviour tBehaviour)
        {
            if (!tBehaviour.mAwoken)
            {
                tBehaviour.mAwoken = true;
                tBehaviour.mUpdate = FrameDelegate(tBehaviour, "Update");
                tBehaviour.mLateUpdate = FrameDelegate(tBehaviour, "LateUpdate");
                Send(tBehaviour, "Awake", null);
            }
            if (tBehaviour.enabled && !tBehaviour.mEnableSent && tBehaviour.gameObject.activeInHierarchy)
            {
                tBehaviour.mEnableSent = true;
                Send(tBehaviour, "OnEnable", null);
                if (!tBehaviour.mStarted)
                {
                    sPendingStart.Add(tBehaviour);
                }
            }
        }

        static void Deactivate(GameObject tObject)
        {
            var tObjects = new List<GameObject>();
            Subtree(tObject, tObjects);
            foreach (GameObject tEach in tObjects)
            {
                foreach (Component tComponent in tEach.mComponents.ToArray())
                {
                    if (tComponent is MonoBehaviour tBehaviour)
                    {
                        foreach (Coroutine tCoroutine in tBehaviour.mCoroutines.ToArray())
                        {
                            StopCoroutine(tCoroutine);
                        }
                        Disable(tBehaviour);
                    }
                    else if (tComponent is Behaviour tEngineBehaviour)
                    {
                        tEngineBehaviour.OnEngineDisable();
                    }
                }
            }
        }

        static void Disable(MonoBehaviour tBehaviour)
        {
            if (tBehaviour.mEnableSent)
            {
                tBehaviour.mEnableSent = false;
                Send(tBehaviour, "OnDisable", null);
            }
        }

        internal static void OnEnabledChanged(Behaviour tBehaviourChanged)
        {
            if (tBehaviourChanged.IsAlive && tBehaviourChanged.gameObject.activeInHierarchy)
            {
                if (tBehaviourChanged is MonoBehaviour tBehaviour)
                {
                    if (tBehaviour.enabled)
                    {
                        Wake(tBehaviour);
                    }
                    else
                    {
                        Disable(tBehaviour);
                    }
                }
                else if (!tBehaviourChanged.enabled)
                {
                    tBehaviourChanged.OnEngineDisable();
                }
            }
        }

        internal static void SetParent(Transform tTransform, Transform tParent, bool tWorldPositionStays)
        {
            GameObject tObject = tTransform.mGameObject;
            bool tWasActive = tObject.activeInHierarchy;
            Vector3 tPosition = tTransform.position;
            Quaternion tRotation = tTransform.rotation;
            if (tTransform.mParent is null)
            {
                sRoots.Remove(tObject);
            }
            else
            {
                tTransform.mParent.mChildren.Remove(tTransform);
            }
            tTransform.mParent = tParent;
            if (tParent is null)
            {
                sRoots.Add(tObject);
            }
            else
            {
                tParent.mChildren.Add(tTransform);
            }
            if (tWorldPositionStays)
            {
                tTransform.position = tPosition;
                tTransform.rotation = tRotation;
            }
            ChangedActivity(tObject, tWasActive);
        }

        internal static Component AddComponent(GameObject tObject, Type tType)
        {
            foreach (RequireComponent tRequire in tType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                bool tHas = tObject.mComponents.Exists(tComponent => tRequire.m_Type0.IsInstanceOfType(tComponent));
                if (!tHas)
                {
                    AddComponent(tObject, tRequire.m_Type0);
                }
            }
            var tAdded = (Component)Activator.CreateInstance(tType, true);
            tAdded.mGameObject = tObject;
            tObject.mComponents.Add(tAdded);
            if (tAdded is MonoBehaviour tBehaviour && tObject.activeInHierarchy)
            {
                Wake(tBehaviour);
            }
            return tAdded;
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour tOwner, IEnumerator tRoutine)
        {
            if (!tOwner.IsAlive || !tOwner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + tOwner.name + "' is inactive!");
                return null;
            }
            var tCoroutine = new Coroutine { mOwner = tOwner, mRoutine = tRoutine };
            tOwner.mCoroutines.Add(tCoroutine);
            sCoroutines.Add(tCoroutine);
            Advance(tCoroutine);
            return tCoroutine;
        }

        internal static void StopCoroutine(Coroutine tCoroutine)
        {
            if (tCoroutine != null && !tCoroutine.mIsDone)
            {
                tCoroutine.mIsDone = true;
                tCoroutine.mOwner.mCoroutines.Remove(tCoroutine);
            }
        }

        static void Advance(Coroutine tCoroutine)
        {
            bool tHasMore;
            try
            {
                tHasMore = tCoroutine.mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                tHasMore = false;
            }
            if (!tHasMore || tCoroutine.mIsDone)
            {
                StopCoroutine(tCoroutine);
                return;
            }
            // Only WaitForSeconds and WaitWhile delay the routine here; any other yielded value,
            // including a nested IEnumerator or a Coroutine, just resumes it next frame, while
            // Unity waits for a yielded coroutine to finish and also honours WaitUntil,
            // WaitForEndOfFrame and WaitForFixedUpdate.
            object tYield = tCoroutine.mRoutine.Current;
            tCoroutine.mResumeFrame = sFrame + 1;
            tCoroutine.mResumeTime = tYield is WaitForSeconds tWait ? sTime + tWait.mSeconds : 0.0;
            tCoroutine.mWaitWhile = (tYield as WaitWhile)?.mPredicate;
        }

        static bool IsReady(Coroutine tCoroutine)
        {
            if (sFrame < tCoroutine.mResumeFrame || sTime + 1E-06 < tCoroutine.mResumeTime)
            {
                return false;
            }
            try
            {
                return tCoroutine.mWaitWhile == null || !tCoroutine.mWaitWhile();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                StopCoroutine(tCoroutine);
                return false;
            }
        }

        static void StepCoroutines()
        {
            int tCount = sCoroutines.Count;
            for (int i = 0; i < tCount; i++)
            {
                Coroutine tCoroutine = sCoroutines[i];
                if (!tCoroutine.mIsDone && IsReady(tCoroutine))
                {
                    Advance(tCoroutine);
                }
            }
            sCoroutines.RemoveAll(tCoroutine => tCoroutine.mIsDone);
        }
        #endregion

        #region Objects
        internal static void Destroy(Object tObject, float tDelay)
        {
            if (!(tObject is null))
            {
                sDestroyQueue.Add(new KeyValuePair<Object, double>(tObject, sTime + tDelay));
            }
        }

        static void DestroyNow(Object tObject)
        {
            if (!tObject)
            {
                return;
            }
            if (tObject is GameObject tGameObject)
            {
                if (tGameObject.activeInHierarchy)
                {
                    Deactivate(tGameObject);
                }
                if (tGameObject.mTransform.mParent is null)
                {
                    sRoots.Remove(tGameObject);
                }
                else
                {
                    tGameObject.mTransform.mParent.mChildren.Remove(tGameObject.mTransform);
                }
                // Destroying a game object sends no OnDestroy to its scripts here, unlike Unity,
                // which calls OnDestroy on each script that was awoken.
                MarkDestroyed(tGameObject);
            }
            else if (tObject is Component tComponent)
            {
                tComponent.mGameObject.mComponents.Remove(tComponent);
                if (tComponent is MonoBehaviour tBehaviour)
                {
                    // Only OnDisable reaches a destroyed script here; Unity also calls its
                    // OnDestroy.
                    Disable(tBehaviour);
                }
                tComponent.mIsDestroyed = true;
            }
            else
            {
                tObject.mIsDestroyed = true;
            }
        }

        static void MarkDestroyed(GameObject tObject)
        {
            tObject.mIsDestroyed = true;
            foreach (Component tComponent in tObject.mComponents)
            {
                tComponent.mIsDestroyed = true;
                if (tComponent is MonoBehaviour tBehaviour)
                {
                    foreach (Coroutine tCoroutine in tBehaviour.mCoroutines.ToArray())
                    {
                        StopCoroutine(tCoroutine);
                    }
                }
            }
            foreach (Transform tChild in tObject.mTransform.mChildren)
            {
                MarkDestroyed(tChild.mGameObject);
            }
        }

        internal static Object FindObjectOfType(Type tType)
        {
            foreach (GameObject tRoot in sRoots)
            {
                Object tFound = FindIn(tRoot, tType, false);
                if (tFound != null)
                {
                    return tFound;
                }
            }
            return null;
        }

        /// <summary>Components of the type in the scene, inactive ones too, in hierarchy order.</summary>
        internal static List<T> FindAll<T>()
        {
            var tFound = new List<T>();
            foreach (GameObject tRoot in sRoots.ToArray())
            {
                FindAllIn(tRoot, tFound);
            }
            return tFound;
        }

        static void FindAllIn<T>(GameObject tObject, List<T> tFound)
        {
            foreach (Component tComponent in tObject.mComponents)
            {
                if (tComponent is T tMatch)
                {
                    tFound.Add(tMatch);
                }
            }
            foreach (Transform tChild in tObject.mTransform.mChildren)
            {
                FindAllIn(tChild.mGameObject, tFound);
            }
        }

        static Object FindIn(GameObject tObject, Type tType, bool tIncludeInactive)
        {
            if (!tObject.mActiveSelf && !tIncludeInactive)
            {
                return null;
            }
            foreach (Component tComponent in tObject.mComponents)
            {
                if (tType.IsInstanceOfType(tComponent))
                {
                    return tComponent;
                }
            }
            foreach (Transform tChild in tObject.mTransform.mChildren)
            {
                Object tFound = FindIn(tChild.mGameObject, tType, tIncludeInactive);
                if (tFound != null)
                {
                    return tFound;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the game object with its children and components. Public and [SerializeField]
        /// fields are copied, arrays and lists element by element; a reference to an object inside
        /// the copied hierarchy points at its copy. The copy is active if the original is.
        /// </summary>
        internal static T Instantiate<T>(T tOriginal) where T : Object
        {
            GameObject tSource = tOriginal as GameObject ?? ((Component)(Object)tOriginal).gameObject;
            var tMap = new Dictionary<Object, Object>();
            GameObject tCopy = CopyTree(tSource, null, tMap);
            tCopy.name = tSource.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> tPair in tMap)
            {
                if (tPair.Key is Component)
                {
                    CopyFields(tPair.Key, tPair.Value, tMap);
                }
            }
            SetActive(tCopy, tSource.mActiveSelf);
            return (T)tMap[tOriginal];
        }

        static GameObject CopyTree(GameObject tSource, Transform tParent, Dictionary<Object, Object> tMap)
        {
            var tCopy = new GameObject(tSource.name, tSource.mTransform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            tCopy.tag = tSource.tag;
            tCopy.mActiveSelf = tParent is null ? false : tSource.mActiveSelf;
            if (!(tParent is null))
            {
                sRoots.Remove(tCopy);
                tCopy.mTransform.mParent = tParent;
                tParent.mChildren.Add(tCopy.mTransform);
            }
            tMap[tSource] = tCopy;
            tMap[tSource.mTransform] = tCopy.mTransform;
            foreach (Component tComponent in tSource.mComponents)
            {
                if (!(tComponent is Transform))
                {
                    var tAdded = (Component)Activator.CreateInstance(tComponent.GetType(), true);
                    tAdded.mGameObject = tCopy;
                    tCopy.mComponents.Add(tAdded);
                    tMap[tComponent] = tAdded;
                }
            }
            foreach (Transform tChild in tSource.mTransform.mChildren)
            {
                CopyTree(tChild.mGameObject, tCopy.mTransform, tMap);
            }
            return tCopy;
        }

        static void CopyFields(Object tSource, Object tCopy, Dictionary<Object, Object> tMap)
        {
            for (Type t = tSource.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo tField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((tField.IsPublic || tField.IsDefined(typeof(SerializeField))) && !tField.IsDefined(typeof(NonSerializedAttribute)) && !tField.IsInitOnly
                        && TryCopyValue(tField.GetValue(tSource), tMap, out object tValue))
                    {
                        tField.SetValue(tCopy, tValue);
                    }
                }
            }
        }

        static bool TryCopyValue(object tValue, Dictionary<Object, Object> tMap, out object tCopy)
        {
            tCopy = tValue;
            switch (tValue)
            {
                case null:
                case string _:
                    return true;
                case Object tObject:
                    tCopy = tMap.TryGetValue(tObject, out Object tMapped) ? tMapped : tObject;
                    return true;
                case Array tArray:
                    var tNewArray = (Array)tArray.Clone();
                    for (int i = 0; i < tArray.Length; i++)
                    {
                        TryCopyValue(tArray.GetValue(i), tMap, out object tElement);
                        tNewArray.SetValue(tElement, i);
                    }
                    tCopy = tNewArray;
                    return true;
                case IList tList when tValue.GetType().IsGenericType:
                    var tNewList = (IList)Activator.CreateInstance(tValue.GetType());
                    foreach (object tItem in tList)
                    {
                        TryCopyValue(tItem, tMap, out object tElement);
                        tNewList.Add(tElement);
                    }
                    tCopy = tNewList;
                    return true;
            }
            // Instances of other reference types, such as [Serializable] classes, are not copied,
            // so the clone keeps whatever its own constructor set, whereas Unity deep-copies
            // serialized nested class fields.
            Type tType = tValue.GetType();
            return tType.IsPrimitive || tType.IsEnum || (tType.IsValueType && Nullable.GetUnderlyingType(tType) == null);
        }
        #endregion

        #region Triggers
        struct Shape
        {
            public Collider2D mCollider;
            public Rigidbody2D mBody;
            public Vector2 mCenter;
            public Vector2 mHalf;
            public bool mIsCircle;
        }

        /// <summary>
        /// An enter event for each pair of enabled colliders on active objects that overlap now and
        /// did not at the last step; colliders of one Rigidbody2D never touch each other.
        /// </summary>
        static void StepTriggers(List<Collider2D> tColliders)
        {
            var tShapes = new List<Shape>();
            foreach (Collider2D tCollider in tColliders)
            {
                if (tCollider.enabled)
                {
                    tShapes.Add(MakeShape(tCollider));
                }
            }
            tShapes.Sort((a, b) => (a.mCenter.x - a.mHalf.x).CompareTo(b.mCenter.x - b.mHalf.x));

            var tContacts = new HashSet<(Collider2D, Collider2D, int, int)>();
            var tEntered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < tShapes.Count; i++)
            {
                Shape a = tShapes[i];
                for (int j = i + 1; j < tShapes.Count; j++)
                {
                    Shape b = tShapes[j];
                    if (b.mCenter.x - b.mHalf.x > a.mCenter.x + a.mHalf.x)
                    {
                        break;
                    }
                    // Pairs are not filtered by isTrigger or the layer collision matrix, and no
                    // Rigidbody2D is required, so two overlapping plain colliders get
                    // OnTriggerEnter2D here; Unity sends it only when at least one collider is a
                    // trigger and one of them has a Rigidbody2D.
                    if ((a.mBody != null && a.mBody == b.mBody) || !Overlaps(a, b))
                    {
                        continue;
                    }
                    bool tFirst = a.mCollider.mId < b.mCollider.mId;
                    Collider2D tLow = tFirst ? a.mCollider : b.mCollider;
                    Collider2D tHigh = tFirst ? b.mCollider : a.mCollider;
                    var tKey = (tLow, tHigh, tLow.mEpoch, tHigh.mEpoch);
                    tContacts.Add(tKey);
                    if (!sContacts.Contains(tKey))
                    {
                        tEntered.Add((tLow, tHigh));
                    }
                }
            }
            sContacts = tContacts;

            // Only the enter message exists here; Unity also sends OnTriggerStay2D while a pair
            // keeps overlapping and OnTriggerExit2D when it separates.
            foreach ((Collider2D tA, Collider2D tB) in tEntered)
            {
                SendTrigger(tA, tB);
                SendTrigger(tB, tA);
            }
        }

        static Shape MakeShape(Collider2D tCollider)
        {
            Transform tTransform = tCollider.transform;
            Vector3 tScale = tTransform.lossyScale;
            var tShape = new Shape
            {
                mCollider = tCollider,
                mBody = tCollider.attachedRigidbody,
                mCenter = tTransform.TransformPoint(tCollider.offset)
            };
            if (tCollider is CircleCollider2D tCircle)
            {
                float tRadius = tCircle.radius * Math.Max(Math.Abs(tScale.x), Math.Abs(tScale.y));
                tShape.mHalf = new Vector2(tRadius, tRadius);
                tShape.mIsCircle = true;
            }
            else if (tCollider is BoxCollider2D tBox)
            {
                // The transform's rotation is ignored, so a rotated box is tested as an
                // axis-aligned box here, while Unity rotates its shape.
                tShape.mHalf = new Vector2(Math.Abs(tBox.size.x * tScale.x) / 2f, Math.Abs(tBox.size.y * tScale.y) / 2f);
            }
            // A collider other than a circle or a box keeps a zero half-size and acts as a single
            // point here, whereas Unity uses its real shape.
            return tShape;
        }

        static bool Overlaps(Shape a, Shape b)
        {
            if (a.mIsCircle && b.mIsCircle)
            {
                float tReach = a.mHalf.x + b.mHalf.x;
                return (a.mCenter - b.mCenter).sqrMagnitude <= tReach * tReach;
            }
            if (a.mIsCircle || b.mIsCircle)
            {
                Shape tCircle = a.mIsCircle ? a : b;
                Shape tBox = a.mIsCircle ? b : a;
                Vector2 tNearest = new Vector2(
                    Mathf.Clamp(tCircle.mCenter.x, tBox.mCenter.x - tBox.mHalf.x, tBox.mCenter.x + tBox.mHalf.x),
                    Mathf.Clamp(tCircle.mCenter.y, tBox.mCenter.y - tBox.mHalf.y, tBox.mCenter.y + tBox.mHalf.y));
                return (tNearest - tCircle.mCenter).sqrMagnitude <= tCircle.mHalf.x * tCircle.mHalf.x;
            }
            return Math.Abs(a.mCenter.x - b.mCenter.x) <= a.mHalf.x + b.mHalf.x && Math.Abs(a.mCenter.y - b.mCenter.y) <= a.mHalf.y + b.mHalf.y;
        }

        /// <summary>OnTriggerEnter2D goes to the collider's game object and to its Rigidbody2D's.</summary>
        static void SendTrigger(Collider2D tSelf, Collider2D tOther)
        {
            if (!tSelf.isActiveAndEnabled || !tOther.isActiveAndEnabled)
            {
                return;
            }
            SendTo(tSelf.gameObject, tOther);
            Rigidbody2D tBody = tSelf.attachedRigidbody;
            if (tBody != null && tBody.gameObject != tSelf.gameObject)
            {
                SendTo(tBody.gameObject, tOther);
            }
        }

        static void SendTo(GameObject tObject, Collider2D tOther)
        {
            foreach (Component tComponent in tObject.mComponents.ToArray())
            {
                if (tComponent is MonoBehaviour tBehaviour)
                {
                    Send(tBehaviour, "OnTriggerEnter2D", tOther);
                }
            }
        }
        #endregion
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed step here, whereas Unity's deltaTime is the measured duration of the
        /// last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.sTime;
    }
}
