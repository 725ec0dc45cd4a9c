// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and for
// TextMesh Pro (TMPro). Not Unity: nothing is drawn; pointer events reach a Selectable when the
// host calls its handlers, as the EventSystem would. Also the namespaces the scripts import but
// take nothing from: UnityEngine.SceneManagement, .Networking, .Advertisements, .Serialization
// and DG.Tweening (each holds only an internal placeholder so that its using compiles).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => mListeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction tListener in mListeners.ToArray())
            {
                tListener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => mListeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> tListener in mListeners.ToArray())
            {
                tListener(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class GraphicRaycaster : Behaviour
    {
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Animator animator => GetComponent<Animator>();

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A click on an active, interactable button raises onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;

        protected virtual void OnEnable()
        {
        }

        /// <summary>Nothing here scrolls by inertia, so there is no movement to stop.</summary>
        public void StopMovement()
        {
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        [SerializeField] string m_text = "";

        public string text
        {
            get => m_text;
            set => m_text = value ?? "";
        }

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>Its text shows in textComponent; onEndEdit is raised when the player ends typing.</summary>
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] string m_Text = "";
        public TMP_Text textComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? "";
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Networking
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Advertisements
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class Placeholder
    {
    }
}

namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}
