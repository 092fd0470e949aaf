using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches of the game through the start in player/, with their own preferences file, and what
/// a player sees of them.
/// </summary>
public class Launch : IDisposable
{
    static readonly string[] Types = { "Triangle", "Circle", "Square" };
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    Host host;
    int launched;

    public Launch()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>A launch up to the menu, or for no time at all; by default past the tutorial and the rate prompt.</summary>
    protected void Start(int? tut = 0, int? rate = 0, string wait = "wait 2.5")
    {
        launched = output.GetStringBuilder().Length;
        host = new Host(prefs);
        if (tut.HasValue)
            PlayerPrefs.SetInt("tut", tut.Value);
        if (rate.HasValue)
            PlayerPrefs.SetInt("rate", rate.Value);
        Do(wait);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (var command in commands)
            host.Execute(command);
        return output.ToString().Substring(mark);
    }

    /// <summary>All that this launch printed.</summary>
    protected string Said => output.ToString().Substring(launched);

    protected bool Shows(string name) => Do("show").Split('\n').Any(line => line.StartsWith("text " + name + ":") || line.StartsWith("image " + name + " ") || line.StartsWith("sprite " + name + " "));

    protected static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static GameManager Game => Find<GameManager>();

    protected static string Score => GameObject.Find("ScoreText").GetComponent<Text>().text;

    protected static GameObject[] Falling => Engine.Objects.Where(o => o.activeSelf && o.GetComponent<Missile>() != null && o.GetComponent<SpriteRenderer>().enabled).ToArray();

    protected static Vector3[] Places => Falling.Select(o => o.transform.position).ToArray();

    protected static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    /// <summary>The lane that brings the holder of a type into the path of a shape from x's side.</summary>
    protected static int Lane(string type, float x) => Math.Sign(x) + 1 - Array.IndexOf(Types, type);

    /// <summary>Drags the handle for the lowest shape in flight to its own holder, or to the next type's.</summary>
    protected void Steer(bool catchIt)
    {
        if (Falling.Any(o => o.GetComponent<Missile>().hit))
            return;
        var next = Falling.OrderBy(o => o.transform.position.y).FirstOrDefault();
        if (next == null)
            return;
        string type = catchIt ? next.name : Types[(Array.IndexOf(Types, next.name) + 1) % 3];
        int lane = Lane(type, next.transform.position.x);
        if (Find<HandleManager>().state != lane)
            Do("drag " + lane * Find<HandleManager>().holderOffset);
    }

    /// <summary>
    /// Once the menu is back, plays until the score reaches the given points, then lets the next
    /// shape meet a wrong holder.
    /// </summary>
    protected void PlayThenLose(int points = 0)
    {
        for (int i = 0; i < 100 && Do("tap PlayButton").Contains("nothing"); i++)
            Do("wait 0.1");
        Assert.True(Game.playable);
        for (int i = 0; i < 2000 && Game.playable; i++)
        {
            Steer(Game.counter < points);
            Do("wait 0.05");
        }
        Assert.False(Game.playable);
    }
}
