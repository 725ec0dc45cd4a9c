// Stand-in for the Unity engine's built-in components (UnityEngine): 2D colliders and rigid
// bodies, Camera, Sprite and SpriteRenderer, Canvas and CanvasGroup, Animation and Animator,
// AudioSource, AudioClip and AudioListener. Not Unity: nothing is drawn or heard. Animator and
// Animation play placeholder clips of AnimationClip.length seconds; an AudioSource prints what it
// plays while an AudioListener is enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
        static int sNextId;
        internal readonly int mId = ++sNextId;
        internal int mEpoch;

        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>Its contacts end, so it enters anew when it comes back.</summary>
        internal override void OnEngineDisable()
        {
            mEpoch++;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>Axis-aligned: the box does not turn with its transform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Orthographic: the screen's height spans twice orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera tCamera in Engine.FindAll<Camera>())
                {
                    if (tCamera.isActiveAndEnabled && tCamera.CompareTag("MainCamera"))
                    {
                        return tCamera;
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel => orthographicSize * 2f / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var tLocal = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.position + transform.rotation * tLocal;
        }

        internal Vector2 WorldToScreenPoint(Vector3 position)
        {
            Vector3 tLocal = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector2(tLocal.x / UnitsPerPixel + Screen.width / 2f, tLocal.y / UnitsPerPixel + Screen.height / 2f);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Without a camera the canvas is the screen, so the point is taken as it is.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : cam.WorldToScreenPoint(worldPoint);
        }
    }

    /// <summary>A blank placeholder: only its name tells one sprite from another.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class AnimationClip : Object
    {
        public float length = 0.5f;
    }

    /// <summary>Legacy animation: a clip plays for its length; nothing is animated.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        double mEndTime = -1.0;

        public bool isPlaying => mEndTime > Engine.sTime && isActiveAndEnabled;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.Add(new AnimationClip { name = newName, length = clip.length });
        }

        public bool Play() => Play(clip);

        public bool Play(string animation) => Play(m_Clips.Find(tClip => tClip.name == animation));

        bool Play(AnimationClip tClip)
        {
            if (tClip == null || !isActiveAndEnabled)
            {
                return false;
            }
            mEndTime = Engine.sTime + tClip.length;
            return true;
        }

        internal override void OnEngineDisable()
        {
            mEndTime = -1.0;
        }
    }

    /// <summary>
    /// States are entered by a trigger, a bool set to true, or Play. A state's clip event, as the
    /// host declares it with AddClipEvent, calls its function on the game object's scripts when
    /// the clip ends; leaving the state (its bool set to false) or disabling the Animator drops it.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] List<string> m_EventStates = new List<string>();
        [SerializeField] List<string> m_EventFunctions = new List<string>();
        [SerializeField] float m_ClipLength = 0.5f;
        readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();
        readonly List<(string mState, string mFunction, double mTime)> mPending = new List<(string, string, double)>();

        public void AddClipEvent(string state, string functionName)
        {
            m_EventStates.Add(state);
            m_EventFunctions.Add(functionName);
        }

        public void SetBool(string name, bool value)
        {
            mBools.TryGetValue(name, out bool tOld);
            mBools[name] = value;
            if (value && !tOld)
            {
                Enter(name);
            }
            else if (!value)
            {
                mPending.RemoveAll(tEvent => tEvent.mState == name);
            }
        }

        public void SetTrigger(string name) => Play(name);

        /// <summary>A transition: the events of the clip that is left (one not held by a bool) are dropped.</summary>
        public void Play(string stateName)
        {
            mPending.RemoveAll(tEvent => !mBools.ContainsKey(tEvent.mState));
            Enter(stateName);
        }

        void Enter(string tState)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            for (int i = 0; i < m_EventStates.Count; i++)
            {
                if (m_EventStates[i] == tState)
                {
                    mPending.Add((tState, m_EventFunctions[i], Engine.sTime + m_ClipLength));
                }
            }
        }

        internal void Tick()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            var tDue = mPending.FindAll(tEvent => tEvent.mTime <= Engine.sTime + 1E-06);
            mPending.RemoveAll(tEvent => tEvent.mTime <= Engine.sTime + 1E-06);
            foreach (var tEvent in tDue)
            {
                Engine.SendMessage(gameObject, tEvent.mFunction);
            }
        }

        internal override void OnEngineDisable()
        {
            mPending.Clear();
            mBools.Clear();
        }
    }

    /// <summary>A blank placeholder clip, known by its name.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool mIsLooping;

        public void Play()
        {
            mIsLooping = loop;
            Hear(clip, "");
        }

        public void PlayOneShot(AudioClip clip) => Hear(clip, "");

        public void Stop()
        {
            if (mIsLooping)
            {
                mIsLooping = false;
                Hear(clip, " stops");
            }
        }

        /// <summary>Prints what a player would hear while an AudioListener is on.</summary>
        static void Hear(AudioClip tClip, string tWhat)
        {
            if (tClip != null && Engine.FindAll<AudioListener>().Exists(tListener => tListener.isActiveAndEnabled))
            {
                Debug.Log("[sound] " + tClip.name + tWhat);
            }
        }
    }
}
