// Stand-in for the Unity engine, not the engine itself: objects, behaviours, frames and
// coroutines, with only the members that the game's scripts and the start in player/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: the loaded scene's objects and one frame at a time. A frame
    /// is 1/60 s: Start for new behaviours, Update, coroutines, then the 2D physics.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        static double Now => frame * (double)FrameTime;

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>A new launch: no objects, scenes, input or quit request.</summary>
        public static void Reset()
        {
            Clear();
            SceneManager.Reset();
            frame = 0;
            quit = false;
        }

        internal static void Clear()
        {
            objects.Clear();
            routines.Clear();
            Physics2D.Clear();
            Input.Clear();
        }

        public static void Frame()
        {
            SceneManager.Apply();
            frame++;
            var live = Behaviours();
            foreach (var b in live)
            {
                if (!b.started && b.Live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in live)
            {
                if (b.Live)
                    Send(b, "Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (r.frame < frame && Now >= r.until)
                    Step(r);
            }
            Physics2D.Step();
            Input.EndFrame();
        }

        /// <summary>Sends a message to every enabled behaviour on an active object.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours())
                Send(b, message, args);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
            {
                foreach (var c in go.components)
                {
                    if (c is MonoBehaviour b && b.Live)
                        list.Add(b);
                }
            }
            return list;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(c, args);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            // A small margin keeps float seconds from costing a whole extra frame.
            r.until = r.body.Current is WaitForSeconds w ? Now + w.seconds - 1e-4 : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at one sixtieth of a second on every frame, unlike Unity, where it is
        /// the measured duration of the last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float smoothDeltaTime => Engine.FrameTime;
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>On an active object a behaviour gets Awake, then OnEnable, at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            if (c is MonoBehaviour b && activeInHierarchy)
                b.Wake();
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t)
                    return t;
            }
            return default;
        }

        /// <summary>
        /// Deactivating an object here sends no OnDisable and leaves its behaviours' coroutines
        /// running, unlike Unity, which calls OnDisable and stops those coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Enable();
        }

        void Enable()
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour b && b.enabled)
                    b.Wake();
            }
            foreach (var child in transform.children)
            {
                if (child.gameObject.active)
                    child.gameObject.Enable();
            }
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so setting it sends no OnEnable or OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awake;
        internal bool started;

        internal bool Live => enabled && gameObject.activeInHierarchy;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Engine.Send(this, "Awake");
            }
            Engine.Send(this, "OnEnable");
        }

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine);
        }
    }

    /// <summary>A child's world position and rotation follow its parent's; scale is left out.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>
        /// localPosition is kept, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }

    /// <summary>A UI object's place on the canvas, in canvas units.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
