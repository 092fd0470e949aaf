// Stand-in for the Unity engine, not the engine itself: input, screen, saved preferences, camera,
// sprites, sound, particles and 2D circle colliders, with only the members that the game's
// scripts and the start in player/ call. There is no screen, speaker or browser here: what would
// be seen or heard prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One finger at most. The host sets it for the next frame; a key press lasts one frame.</summary>
    public static class Input
    {
        static Touch? touch;
        static KeyCode? key;

        public static int touchCount => touch.HasValue ? 1 : 0;

        public static Touch GetTouch(int index) => touch.Value;

        public static bool GetKeyDown(KeyCode k) => key == k;

        public static void SetTouch(Touch t) => touch = t;

        public static void PressKey(KeyCode k) => key = k;

        internal static void Clear()
        {
            touch = null;
            key = null;
        }

        /// <summary>A finger that went down or moved stays still; one that came up is gone.</summary>
        internal static void EndFrame()
        {
            key = null;
            if (touch is Touch t)
                touch = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled ? null : new Touch { position = t.position, phase = TouchPhase.Stationary };
        }
    }

    /// <summary>A 1080 x 1920 portrait phone.</summary>
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url) => Console.WriteLine("open: " + url);

        /// <summary>Ends the host's game loop.</summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    /// <summary>Kept in a file, so a later launch reads what an earlier one wrote.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Reads the file that this launch keeps its preferences in.</summary>
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
                return;
            foreach (var line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t', 3);
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;

        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
        }
    }

    /// <summary>An orthographic camera: half-height orthographicSize, half-width by the screen's shape.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first camera on an active object.</summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (2f * p.x / Screen.width - 1f) * w, c.y + (2f * p.y / Screen.height - 1f) * h, c.z + p.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine("particles: " + gameObject.name);
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>Centred on its object; the radius grows and shrinks with the object's own x scale.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Reach => radius * Math.Abs(transform.localScale.x);
    }

    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        static List<CircleCollider2D> Live() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();

        static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Collider2D OverlapPoint(Vector2 point) => Live().FirstOrDefault(c => Distance(c.transform.position, point) <= c.Reach);

        internal static void Clear() => touching.Clear();

        /// <summary>
        /// Pairs that begin to overlap, one of them a trigger, send OnTriggerEnter2D to every
        /// behaviour on both objects with the other's collider.
        /// </summary>
        internal static void Step()
        {
            var live = Live();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entering = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    var pair = (live[i], live[j]);
                    if ((live[i].isTrigger || live[j].isTrigger) && Distance(live[i].transform.position, live[j].transform.position) <= live[i].Reach + live[j].Reach)
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                            entering.Add(pair);
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entering)
            {
                Tell(a.gameObject, b);
                Tell(b.gameObject, a);
            }
        }

        static void Tell(GameObject go, Collider2D other)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(c, "OnTriggerEnter2D", other);
        }
    }
}
