// Part of the host (see Host.cs), not of the game: builds the loader and "Game" scenes in code,
// as the engine would load them from the project, with every public field of the scripts set.
// Words, colours and places are plain placeholders; there is no art.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder makes new objects every time it runs, and Register must come before a scene is
/// loaded by name; scripts receive their references through public fields assigned after
/// AddComponent.
/// </summary>
public static class Scenes
{
    public const string Loader = "Loader";

    public static void Register()
    {
        // Each scene name is paired with a builder; the loader scene is a single object carrying
        // LoadGame.
        SceneManager.Register(Loader, () => new GameObject("Loader").AddComponent<LoadGame>());
        SceneManager.Register("Game", BuildGame);
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var go = new GameObject(name);
        // Parenting comes before the position is set, so x and y are relative to the parent; with
        // a null parent they are world coordinates.
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, bool active = true)
    {
        var go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        // An inactive sprite is skipped by Host's show listing and by GameObject.Find until a
        // script activates it.
        go.SetActive(active);
        return go;
    }

    static GameObject Particles(string name, float x, float y)
    {
        var go = Make(name, null, x, y);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>A UI image at a place on the canvas, hidden until a script shows it.</summary>
    static GameObject Picture(string name, float x, float y, bool sound = false)
    {
        var go = new GameObject(name);
        // Adding a RectTransform replaces the default Transform, so anchoredPosition here lands in
        // the object's localPosition, in canvas units.
        go.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        // Host.Tap passes a tap only to an enabled image, so a Picture ignores taps until a script
        // enables its image.
        go.AddComponent<Image>().enabled = false;
        if (sound)
            go.AddComponent<AudioSource>();
        return go;
    }

    static GameObject Label(string name, string words, bool shown)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        var text = go.AddComponent<Text>();
        text.text = words;
        // Host.Show lists a text only while it is enabled, so shown decides whether the label is
        // listed at first.
        text.enabled = shown;
        return go;
    }

    static void BuildGame()
    {
        // A half-height of 9.6 on the 1080 x 1920 screen gives a half-width of 9.6 * 1080 / 1920 =
        // 5.4, so the view spans x from -5.4 to 5.4 and y from -9.6 to 9.6; Host.ToScreen maps
        // world x 5.4 to screen x 1080, and the camera's z plays no part in that mapping.
        var camera = Make("Main Camera", null, 0, 0).AddComponent<Camera>();
        camera.orthographicSize = 9.6f;
        camera.transform.position = new Vector3(0, 0, -10);

        var gc = new GameObject("GameController");
        var gm = gc.AddComponent<GameManager>();
        gm.Whoosh = gc.AddComponent<AudioSource>();
        var bc = new GameObject("ButtonController");
        var bm = bc.AddComponent<ButtonManager>();
        var intro = new GameObject("Intro").AddComponent<FadeIN>();
        var splash = Picture("Splash", 0, 0);
        // Unlike the other Pictures, the splash image starts enabled, so it is visible from the
        // first frame.
        splash.GetComponent<Image>().enabled = true;
        splash.AddComponent<FadeOUT>();

        var score = Label("ScoreText", "0", true);
        var title = Label("TitleText", "TITLE", true);
        var credits = Label("CreditsText", "CREDITS", false);
        var exit = Label("ExitText", "EXIT?", false);
        var rate = Label("RateText", "RATE US?", false);
        var pauseText = Label("PauseText", "PAUSED", false);
        var newScore = Label("NewScoreText", "NEW BEST!", true);
        // The text is enabled but its object is inactive, so the label stays hidden until
        // something activates the object; DishColliderManager receives it below.
        newScore.SetActive(false);
        var rallara = Picture("RallaraButton", 0, 500, true);
        var play = Picture("PlayButton", 0, -790, true);
        var speakerOn = Picture("SpeakerON", 420, 860);
        var speakerOff = Picture("SpeakerOFF", 420, 860);
        var speaker = Picture("SpeakerButton", 420, 860);
        // When a Toggle is present, Host.Tap checks only whether the toggle is enabled, so
        // SpeakerButton refuses taps until a script enables this toggle, whatever state its image
        // is in.
        speaker.AddComponent<Toggle>().enabled = false;
        var facebook = Picture("FacebookButton", -150, -300);
        var twitter = Picture("TwitterButton", 150, -300);
        var no = Picture("NoButton", -150, -300, true);
        var yes = Picture("YesButton", 150, -300);
        var later = Picture("LaterButton", -150, -300, true);
        var ok = Picture("OKButton", 150, -300);
        var pause = Picture("PauseButton", 420, -860);

        var left = Make("LeftScale", null, -0.6f, -7.9f);
        var right = Make("RightScale", null, -0.6f, -7.9f);
        // Both scales sit at (-0.6, -7.9), and the handle is a child of RightScale at local x 0.6,
        // so it starts at world (0, -7.9).
        var handle = Sprite("Handle", right, 0.6f, 0);
        // The handle object stays active, so Host.Drag can still find it by name, while its sprite
        // and grip collider start switched off.
        handle.GetComponent<SpriteRenderer>().enabled = false;
        var grip = handle.AddComponent<CircleCollider2D>();
        grip.radius = 0.5f;
        grip.enabled = false;
        var hm = handle.AddComponent<HandleManager>();
        var lanes = Make("Holders", null, 0, 0);
        var marks = new GameObject[5];
        for (int i = 0; i < 5; i++)
            marks[i] = Sprite("Holder" + (i + 1), lanes, (i - 2) * hm.holderOffset, -7.9f);
        // Only the parent is deactivated, so each holder stays activeSelf and all five appear
        // together when Holders is activated.
        lanes.SetActive(false);

        // missileEndPos is read right after GameManager was added, so the dish sits at whatever
        // value that field holds at that point.
        var papa = Make("PapaDish", null, 0, gm.missileEndPos);
        var shocker = Make("Shocker", papa, 0, 0);
        var dish = Sprite("Dish", papa, 0, 2.4f);
        dish.AddComponent<AudioSource>();
        dish.AddComponent<ParticleSystem>();
        var fence = Sprite("Fence", papa, 0, 0);
        var broken = new GameObject[3];
        for (int i = 0; i < 3; i++)
            broken[i] = Sprite("BrokenDish" + (i + 1), papa, 0, 2.4f, false);
        var leftCracker = Particles("LeftCracker", -4, -3);
        var rightCracker = Particles("RightCracker", 4, -3);
        var distractor = new GameObject("Distractor");

        string[] types = { "Triangle", "Circle", "Square" };
        float[] angles = { 20, 0, -20 };
        var blinkers = new GameObject[3];
        var shapes = new GameObject[3][];
        for (int i = 0; i < 3; i++)
        {
            var holder = Sprite(types[i] + "Holder", papa, 0, 0);
            // Each holder sits 2.4 from the dish centre, turned by its angle. For 20 degrees that
            // is x = -2.4 sin 20 ≈ -0.82 and y = 2.4 cos 20 ≈ 2.26, so Triangle sits left of
            // centre, Circle on top and Square on the right.
            holder.transform.localPosition = Quaternion.Euler(0, 0, angles[i]) * new Vector3(0, 2.4f, 0);
            var trigger = holder.AddComponent<CircleCollider2D>();
            trigger.radius = 0.3f;
            // Physics2D.Step reports only pairs in which at least one collider is a trigger, and
            // the shapes' colliders are not triggers, so this flag is what lets a shape register
            // against a holder.
            trigger.isTrigger = true;
            holder.AddComponent<AudioSource>();
            holder.AddComponent<ParticleSystem>();
            blinkers[i] = Sprite("Blinker", holder, 0, 0, false);
            // The manager is added to an active object, so its Awake and OnEnable run at once,
            // before any of the fields below are set; only Start, on the first frame, sees them
            // filled in.
            var dc = holder.AddComponent<DishColliderManager>();
            dc.type = types[i];
            dc.GC = gc;
            dc.PapaDish = papa;
            dc.Dish = dish;
            dc.BrokenDishes = broken;
            dc.Shocker = shocker;
            dc.Handle = handle;
            dc.Distractor = distractor;
            dc.Blinker = blinkers[i];
            dc.Fence = fence;
            dc.LeftCracker = leftCracker;
            dc.RightCracker = rightCracker;
            dc.NewScoreText = newScore;
            dc.col = new Color(1, 0.84f, 0, 1);

            shapes[i] = new GameObject[3];
            for (int k = 0; k < 3; k++)
            {
                // There are nine shapes in all, three per type, each starting at y = 12, above the
                // camera's top edge at 9.6.
                var shape = Sprite(types[i], null, 0, 12);
                shape.AddComponent<CircleCollider2D>().radius = 0.3f;
                shape.AddComponent<Missile>();
                shape.AddComponent<ParticleSystem>();
                Sprite("Highlight", shape, 0, 0, false);
                // A shape is hidden only after Missile is added, so each Missile has already
                // received Awake and OnEnable once while active.
                shape.SetActive(false);
                shapes[i][k] = shape;
            }
        }
        var atman = Sprite("Atman", null, 0, -7.9f, false);

        var bob = Sprite("Bob", null, -7, -9);
        var distraction = distractor.AddComponent<Distraction>();
        distraction.BirdsLeft = Particles("BirdsLeft", -4, 6);
        distraction.BirdsRight = Particles("BirdsRight", 4, 6);
        distraction.Bob = bob;
        distraction.BobHead = Sprite("BobHead", bob, 0, 0.6f);
        // The first control point coincides with Bob's start at (-7, -9), and the points run from
        // left to right near the bottom of the view.
        distraction.cp = new[] { Make("cp0", null, -7, -9).transform, Make("cp1", null, 0, -8).transform, Make("cp2", null, 7, -9).transform };

        // GameManager, ButtonManager, HandleManager and FadeIN were all woken when added, so they
        // get their references here, after Awake but before the first frame's Start.
        gm.Holder1 = marks[0];
        gm.Holder3 = marks[2];
        gm.Holder4 = marks[3];
        gm.Triangles = shapes[0];
        gm.Circles = shapes[1];
        gm.Squares = shapes[2];
        gm.TimeText = score;
        gm.Indicators = lanes;
        gm.BC = bc;
        gm.Handle = handle;
        gm.Atman = atman;
        gm.Blinkers = blinkers;

        bm.GameController = gc;
        bm.TitleText = title;
        bm.CreditsText = credits;
        bm.ExitText = exit;
        bm.RateText = rate;
        bm.LaterButton = later;
        bm.OKButton = ok;
        bm.FacebookButton = facebook;
        bm.TwitterButton = twitter;
        bm.NoButton = no;
        bm.YesButton = yes;
        bm.RallaraButton = rallara;
        bm.PlayButton = play;
        bm.SpeakerON = speakerOn;
        bm.SpeakerOFF = speakerOff;
        bm.SpeakerButton = speaker;
        bm.Handle = handle;
        bm.HandleRight = right;
        bm.PauseButton = pause;
        bm.PauseText = pauseText;
        // The score label serves as both GameManager's TimeText and ButtonManager's TimerText, so
        // both scripts refer to the same object.
        bm.TimerText = score;

        hm.LeftScale = left;
        hm.RightScale = right;
        hm.PapaDish = papa;
        hm.Dish = dish;
        hm.Shocker = shocker;
        hm.GC = gc;

        intro.Rallara = rallara;
        intro.Play = play;
        intro.SpeakerON = speakerOn;
        intro.SpeakerOFF = speakerOff;
        intro.SpeakerButton = speaker;
        intro.Holders = marks;
        intro.Holder = lanes;
        intro.Handle = handle;
    }
}
