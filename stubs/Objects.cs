// Stand-in for the Unity engine (no registry serves it): game objects, their components and the
// hierarchy that SetActive cascades through. Positions add up along the parents; there are no
// rotated or scaled parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is set that the
        /// project does not define.
        /// </summary>
        public string tag = "Untagged";
        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // A UI object's transform is a RectTransform, as in the engine. Only RectTransform is read
            // from the list: the scene adds every other component with AddComponent.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform._gameObject = this;
            _components.Add(transform);
            Engine._objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { _gameObject = this };
            _components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine._behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (Engine._loaded && wasActive != activeInHierarchy)
                Engine.Activate(this, value);
        }

        /// <summary>
        /// Matches the exact name only; Unity's GameObject.Find also accepts a slash-separated path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine._objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public string tag => _gameObject.tag;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine._stopped = true;
        }

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }
        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        /// <summary>
        /// localPosition is kept, so the world position shifts to follow the new parent; Unity's
        /// one-argument SetParent keeps the world position and changes localPosition instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = localEulerAngles };
            set => localEulerAngles = value.eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
