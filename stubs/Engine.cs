// Stand-in for the Unity engine (no registry serves it): the player loop. The host builds a scene's
// objects and sets their fields, calls Load, then runs Frame and hands on the player's presses and
// drags. Messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnMouseDown) reach the
// scripts by name, as in the engine; an exception in a script is printed and the game goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool _loaded;
        internal static int _frame;

        public static IReadOnlyList<GameObject> Objects => _objects;

        /// <summary>Unloads the scene, so that a new one can be built.</summary>
        public static void Reset()
        {
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _loaded = false;
            _frame = 0;
            Time._now = 0;
            Input.mousePosition = new Vector3(0, 0, 0);
        }

        /// <summary>Every active object gets Awake and OnEnable, in the order of the hierarchy.</summary>
        public static void Load()
        {
            _loaded = true;
            foreach (GameObject root in _objects.FindAll(o => o.transform.parent == null && o.activeSelf))
                Activate(root, true);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>
        /// One frame with a fixed time step: Start for scripts new to the loop, FixedUpdate, the
        /// rigidbodies' moves, Update, then the coroutines whose wait is over.
        /// </summary>
        public static void Frame()
        {
            _frame++;
            Time._now += FrameTime;
            Broadcast("Start");
            Broadcast("FixedUpdate");
            foreach (GameObject go in _objects.Where(o => o.activeInHierarchy))
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                    go.transform.position += (Vector3)(body.velocity * FrameTime);
            }
            Broadcast("Update");
            foreach (Coroutine routine in _coroutines.ToArray())
            {
                if (!routine._stopped && routine._frame < _frame && Time._now + 1e-4 >= routine._resumeAt)
                    routine.Step();
            }
            _coroutines.RemoveAll(c => c._stopped);
        }

        /// <summary>A press and release on the object.</summary>
        public static void Tap(GameObject go)
        {
            Press(go);
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                Send(behaviour, "OnMouseDown");
            Button button = go.GetComponent<Button>();
            if (button != null && button.interactable && go.activeInHierarchy)
                button.onClick.Invoke();
        }

        /// <summary>A press on the object, a drag to the screen point and a drop there.</summary>
        public static void Drag(GameObject go, Vector2 screenPoint)
        {
            PointerEventData data = Press(go);
            foreach (IBeginDragHandler handler in go.GetComponents<IBeginDragHandler>())
                handler.OnBeginDrag(data);
            Input.mousePosition = screenPoint;
            data.position = screenPoint;
            foreach (IDragHandler handler in go.GetComponents<IDragHandler>())
                handler.OnDrag(data);
            foreach (IEndDragHandler handler in go.GetComponents<IEndDragHandler>())
                handler.OnEndDrag(data);
        }

        /// <summary>The press at the pointer: the object's pointer-down handlers.</summary>
        private static PointerEventData Press(GameObject go)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
            return data;
        }

        internal static void Activate(GameObject top, bool active)
        {
            var subtree = new List<GameObject>();
            Collect(top.transform, subtree);
            foreach (GameObject go in subtree)
            {
                // A message sent earlier may have switched this object again.
                if (go.activeInHierarchy != active)
                    continue;
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (active && !behaviour._awoken)
                    {
                        behaviour._awoken = true;
                        Send(behaviour, "Awake");
                    }
                    Send(behaviour, active ? "OnEnable" : "OnDisable");
                    if (!active)
                        StopCoroutines(behaviour);
                }
            }
        }

        private static void Collect(Transform transform, List<GameObject> into)
        {
            into.Add(transform.gameObject);
            foreach (Transform child in transform._children.Where(c => c.gameObject.activeSelf))
                Collect(child, into);
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (!behaviour.gameObject.activeInHierarchy)
                    continue;
                if (message == "Start")
                {
                    if (behaviour._started)
                        continue;
                    behaviour._started = true;
                }
                Send(behaviour, message);
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException);
            }
        }

        internal static void Print(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _coroutines.Where(c => c._owner == owner))
                coroutine._stopped = true;
        }
    }

    /// <summary>Runs to its next yield when started and then once a frame, or once its wait is over.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal bool _stopped;
        internal int _frame;
        internal double _resumeAt;

        internal void Step()
        {
            _frame = Engine._frame;
            bool more;
            try
            {
                more = _routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Print(e);
                more = false;
            }
            if (!more)
                _stopped = true;
            else
                _resumeAt = _routine.Current is WaitForSeconds wait ? Time._now + wait._seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public static class Time
    {
        internal static double _now;

        public static float deltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        /// <summary>The pointer's screen point; the host sets it.</summary>
        public static Vector3 mousePosition;
    }
}
