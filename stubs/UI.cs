// Stand-in for the Unity engine (no registry serves it): the UI components, events and pointer
// handler interfaces that the scripts use. The engine's Tap and Drag deliver the pointer events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => _calls.Add(call);

        public void RemoveAllListeners() => _calls.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        private float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>As in the engine, a new value is kept within 0..1 and handed to the listeners.</summary>
        public float value
        {
            get => _value;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == _value)
                    return;
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Built here with no arguments and carrying only a position; Unity's PointerEventData
    /// constructor takes an EventSystem, and the class holds far more pointer data.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
