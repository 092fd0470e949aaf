// Plays the Unity engine's part for the game in src/, on the engine stand-in in stubs/: builds
// its two scenes in code (Scenes.cs), runs frames and turns typed commands into touches, taps
// and keys. It is the host, not part of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>What each button is wired to in the scene, all on ButtonManager.</summary>
    static readonly Dictionary<string, Action<ButtonManager>> Buttons = new Dictionary<string, Action<ButtonManager>>
    {
        ["PlayButton"] = b => b.Play(),
        ["PauseButton"] = b => b.Pause(),
        ["RallaraButton"] = b => b.Rallara(),
        ["SpeakerButton"] = b => b.Speaker(),
        ["FacebookButton"] = b => b.Facebook(),
        ["TwitterButton"] = b => b.Twitter(),
        ["YesButton"] = b => b.Quit(),
        ["NoButton"] = b => b.ExitNo(),
        ["OKButton"] = b => b.RateOK(),
        ["LaterButton"] = b => b.RateLater(),
    };

    /// <summary>A launch: reads the preferences file and loads the loader scene on the first frame.</summary>
    public Host(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.Load(prefsFile);
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Loader);
    }

    public static void Main()
    {
        var host = new Host("playerprefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            host.Execute(line);
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Run((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime));
                break;
            case "tap":
                Tap(arg);
                break;
            case "drag":
                Drag(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "lift":
                if (Input.touchCount > 0)
                    Input.SetTouch(new Touch { position = Input.GetTouch(0).position, phase = TouchPhase.Ended });
                Run(1);
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                Run(1);
                break;
            case "background":
            case "foreground":
                Engine.Broadcast("OnApplicationPause", words[0] == "background");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (wait S, tap NAME, drag X, lift, back, background, foreground, show)");
                break;
        }
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.quit; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Only an enabled image that is a raycast target and not scaled away takes a tap; an object
    /// with a toggle takes it while the toggle is on.
    /// </summary>
    static void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        Image image = go?.GetComponent<Image>();
        Toggle toggle = go?.GetComponent<Toggle>();
        bool takes = toggle != null ? toggle.enabled : image != null && image.enabled && image.raycastTarget && go.transform.localScale.x != 0;
        if (!takes || !Buttons.ContainsKey(name))
        {
            Console.WriteLine("nothing at " + name + " takes the tap");
            return;
        }
        Buttons[name](GameObject.Find("ButtonController").GetComponent<ButtonManager>());
    }

    /// <summary>A finger goes down on the handle and slides to world x over six frames, then stays down.</summary>
    static void Drag(float x)
    {
        Vector3 from = GameObject.Find("Handle").transform.position;
        for (int i = 0; i <= 6; i++)
        {
            var at = new Vector3(from.x + (x - from.x) * i / 6f, from.y, 0);
            Input.SetTouch(new Touch { position = ToScreen(at), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
            Engine.Frame();
        }
    }

    static Vector2 ToScreen(Vector3 world)
    {
        Camera camera = Camera.main;
        float h = camera.orthographicSize, w = h * Screen.width / Screen.height;
        Vector3 c = camera.transform.position;
        return new Vector2(((world.x - c.x) / w + 1f) / 2f * Screen.width, ((world.y - c.y) / h + 1f) / 2f * Screen.height);
    }

    /// <summary>Each visible text with its words, each visible image and sprite with its place and angle.</summary>
    static void Show()
    {
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
                continue;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            string place = " at " + go.transform.position + ", " + Math.Round(go.transform.rotation.eulerAngles.z) + "°";
            if (text != null && text.enabled && text.color.a > 0)
                Console.WriteLine("text " + go.name + ": " + text.text);
            if (image != null && image.enabled && image.canvasRenderer.GetAlpha() > 0 && go.transform.localScale.x != 0)
                Console.WriteLine("image " + go.name + place);
            if (sprite != null && sprite.enabled && sprite.color.a > 0 && go.transform.localScale.x != 0)
                Console.WriteLine("sprite " + go.name + place);
        }
    }
}
