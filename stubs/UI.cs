// Stand-in for the Unity engine's UI, events and pointer input (not Unity's code). Canvas space is
// screen space, 1:1, with no camera.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
        internal override string Show() => enabled ? " \"" + text + "\"" : "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
        internal override string Show() => " [" + text + "]";
    }

    /// <summary>Setting value fires onValueChanged when it changes.</summary>
    public class Slider : Behaviour
    {
        [SerializeField] private float current;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, 0, 1);
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        internal override string Show() => " " + current;
    }

    public class Dropdown : Behaviour
    {
        [SerializeField] private int current;
        private readonly List<string> options = new List<string>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();
        public void AddOptions(List<string> options) => this.options.AddRange(options);

        public int value
        {
            get => current;
            set
            {
                // Any int is kept here, unlike Unity's Dropdown, which clamps the value to the
                // range of its options.
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        internal override string Show() => " " + current + " (" + string.Join(", ", options) + ")";
    }
}
