// Stand-in for the Unity engine, not the engine itself: UI texts and images, scene loading and
// ads, with only the members that the game's scripts and the start in player/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;

        public void SetAlpha(float value) => alpha = value;

        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public bool raycastTarget = true;
        public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();

        /// <summary>Sets the alpha at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Toggle : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Builds the scenes that the host registered; any other name fails.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>The current scene ends and the new one is built before the next frame.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' is not registered");
            pending = name;
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
        }

        internal static void Apply()
        {
            if (pending == null)
                return;
            string name = pending;
            pending = null;
            Engine.Clear();
            Console.WriteLine("scene: " + name);
            scenes[name]();
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Every placement is ready; showing one prints its name.</summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId) => Console.WriteLine("ad: " + placementId);
    }
}
