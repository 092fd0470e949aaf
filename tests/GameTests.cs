/*
 * Each test drives the game through the Launch base class: Start builds a launch on this test's
 * own preferences file, Do sends text commands (wait, tap, drag, back, background, foreground,
 * show) and returns what they printed, and Shows, Falling and Places read the scene. A second
 * Start in the same test is a relaunch that keeps the stored preferences. Start must come before
 * any Do, since Do runs its commands on the host that Start creates.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : Launch
{
    [Fact]
    public void LoaderLoadsGameAfterAFifthOfASecondAndFailsWithoutIt()
    {
        // At 0.2 s the Game scene has not been built yet, and 0.05 s later it has, so the load
        // falls between 0.2 and 0.25 s.
        Start(wait: "wait 0.2");
        Assert.DoesNotContain("scene: Game", Said);
        Assert.Contains("scene: Game", Do("wait 0.05"));

        // Here the Loader scene is built on a reset engine, and the test expects the load at 0.25
        // s to ask for a scene name that is not registered, so LoadScene throws ArgumentException
        // out through Do.
        Engine.Reset();
        SceneManager.Register(Scenes.Loader, () => new GameObject("Loader").AddComponent<LoadGame>());
        SceneManager.LoadScene(Scenes.Loader);
        Assert.Throws<ArgumentException>(() => Do("wait 0.25"));
    }

    [Fact]
    public void IntroFadesTheSplashAwayAndShowsTheMenu()
    {
        // Waiting only 0.3 s catches the splash before the menu appears; 2 s more lets it fade.
        Start(wait: "wait 0.3");
        Assert.True(Shows("Splash"));
        Assert.False(Shows("PlayButton"));
        Do("wait 2");
        Assert.False(Shows("Splash"));
        foreach (var name in new[] { "TitleText", "RallaraButton", "PlayButton", "SpeakerON", "SpeakerOFF", "Holder1", "Holder5" })
            Assert.True(Shows(name), name);
    }

    [Fact]
    public void RallaraButtonAndBackSwitchBetweenTitleAndCredits()
    {
        // The default Start waits 2.5 s and stores tut and rate as 0, so the menu comes up with no
        // tutorial and no rate prompt.
        Start();
        Do("tap RallaraButton", "wait 0.5");
        Assert.True(Shows("CreditsText") && Shows("FacebookButton") && Shows("TwitterButton"));
        Assert.False(Shows("TitleText"));
        Do("tap RallaraButton", "wait 0.5");
        Assert.True(Shows("TitleText"));
        Assert.False(Shows("CreditsText") || Shows("FacebookButton") || Shows("TwitterButton"));
        // Back from the credits returns to the title just as a second tap on RallaraButton does.
        Do("tap RallaraButton", "wait 0.5", "back", "wait 0.5");
        Assert.True(Shows("TitleText"));
        Assert.False(Shows("CreditsText") || Shows("TwitterButton"));
    }

    [Fact]
    public void SocialButtonsOpenTheirPagesOnlyBesideTheCredits()
    {
        Start();
        // Before the credits open, the social buttons take no tap and print no page.
        Assert.Contains("nothing at TwitterButton takes the tap", Do("tap TwitterButton"));
        Assert.DoesNotContain("open:", Do("tap FacebookButton"));
        Do("tap RallaraButton", "wait 0.5");
        Assert.Contains("open: https://twitter.com/", Do("tap TwitterButton"));
        Assert.Contains("open: https://facebook.com/", Do("tap FacebookButton"));
    }

    [Fact]
    public void BackAtTheTitleAsksToExitAndYesQuits()
    {
        Start();
        Do("back", "wait 0.5");
        Assert.True(Shows("ExitText") && Shows("YesButton") && Shows("NoButton"));
        Assert.False(Shows("TitleText"));
        Do("tap NoButton", "wait 0.5");
        Assert.True(Shows("TitleText"));
        Assert.False(Shows("ExitText") || Shows("YesButton"));
        // The first back opens the exit prompt and the second closes it, so back alone never
        // quits.
        Do("back", "wait 0.5", "back", "wait 0.5");
        Assert.True(Shows("TitleText"));
        Assert.False(Engine.quit);
        Do("back", "wait 0.5");
        Assert.Contains("quit", Do("tap YesButton"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TutorialHoldsEachShapeUntilTheHandleIsInItsLane()
    {
        // With tut left unset in a fresh preferences file, the tutorial runs. Lane gives -2 for a
        // Square on the left, 1 for a Circle on the right and 0 for a Triangle on the left; the
        // drags here are those lanes times 1.75.
        Start(tut: null);
        Do("tap PlayButton", "wait 2.2");
        var square = Falling.Single();
        Vector3 held = square.transform.position;
        Assert.Equal("Square", square.name);
        Assert.True(held.x < 0 && held.y > 0);
        Assert.True(Shows("Atman"));
        // A drag that stops short of the lane leaves the held shape at the same height.
        Do("drag -1.75", "wait 1");
        Assert.Equal(held.y, square.transform.position.y);
        Do("drag -3.5", "wait 1.5");
        Assert.Equal(2, PlayerPrefs.GetInt("tut"));

        Do("wait 1");
        Assert.True(Game.halt && Falling.Single().name == "Circle" && Falling.Single().transform.position.x > 0);
        Do("drag 1.75", "wait 1.5");
        Assert.Equal(3, PlayerPrefs.GetInt("tut"));
        Do("wait 1");
        Assert.True(Game.halt && Falling.Single().name == "Triangle" && Falling.Single().transform.position.x < 0);
        Assert.False(Shows("PauseButton"));
        Do("drag 0", "wait 1.5");
        // After the third shape the stored step is back to 0, and only then does the pause button
        // appear.
        Assert.Equal(0, PlayerPrefs.GetInt("tut"));
        Assert.True(Shows("PauseButton"));
        Assert.Equal("0", Score);
    }

    [Fact]
    public void EachShapeCaughtByItsOwnHolderScoresTen()
    {
        Start();
        Do("tap PlayButton");
        // Ten catches are more than the nine shapes can give without flying again.
        int catches = 0;
        // The loop is capped at 1000 frames of 0.05 s; a catch is a particles line whose name ends
        // in Holder.
        for (int i = 0; i < 1000 && catches < 10; i++)
        {
            Steer(true);
            catches += Do("wait 0.05").Split('\n').Count(line => line.StartsWith("particles: ") && line.EndsWith("Holder"));
        }
        // Ten catches at ten points each give 100.
        Assert.Equal("100", Score);
        Assert.True(Game.playable && Game.round >= 2);
    }

    [Fact]
    public void AWrongHolderEndsTheRunAndKeepsTheBestScore()
    {
        Start();
        // One catch for 10 points, then a loss; the best score is stored as a string preference.
        PlayThenLose(10);
        Assert.Equal("10", PlayerPrefs.GetString("score"));
        Do("wait 0.2");
        Assert.True(Shows("NewScoreText"));
        Assert.Contains(Find<DishColliderManager>().BrokenDishes, dish => dish.activeSelf);
        Do("wait 3");
        Assert.Empty(Falling);
        Assert.True(Shows("TitleText") && Shows("PlayButton"));
        Assert.Equal(0, Find<HandleManager>().PapaDish.transform.rotation.eulerAngles.z);

        // The relaunch reads the same preferences, so the best score shows at once; losing at 0
        // leaves it unchanged.
        Start();
        Assert.Equal("10", Score);
        PlayThenLose();
        Do("wait 0.2");
        Assert.Equal("10", PlayerPrefs.GetString("score"));
        Assert.False(Shows("NewScoreText"));
    }

    [Fact]
    public void PauseStopsTheRunUntilPlayOrBack()
    {
        Start();
        // Going to the background and back at the menu must not pause anything.
        Do("background", "foreground", "wait 0.5");
        Assert.False(Game.isPaused || Shows("PauseText"));
        Do("tap PlayButton", "wait 1.2", "tap PauseButton", "wait 0.5");
        Assert.True(Shows("PauseText") && Shows("PlayButton"));
        // At 1.2 s into the run a single shape is in flight, so its position alone shows whether
        // time moves.
        var at = Places;
        Assert.Single(at);
        Do("wait 2");
        Assert.Equal(at, Places);
        Do("tap PlayButton", "wait 0.1");
        Assert.NotEqual(at, Places);

        Do("wait 0.2", "tap PauseButton", "wait 0.5");
        at = Places;
        // Back while paused also resumes the run.
        Do("back", "wait 0.05");
        Assert.NotEqual(at, Places);

        // Leaving for the background does not pause at once; the pause shows after coming back,
        // with shapes where they were at that moment.
        Do("background");
        Assert.False(Game.isPaused);
        Do("foreground");
        at = Places;
        Do("wait 1");
        Assert.True(Game.isPaused && Shows("PauseText"));
        Assert.Equal(at, Places);
    }

    [Fact]
    public void EveryThirdLossOfALaunchShowsAnAd()
    {
        // Said covers only the current launch, and the loss count restarts with each Start, so two
        // losses per launch show no ad and the third of the second launch shows exactly one.
        Start();
        PlayThenLose();
        PlayThenLose();
        Assert.DoesNotContain("ad:", Said);
        Start();
        PlayThenLose();
        PlayThenLose();
        Assert.DoesNotContain("ad:", Said);
        PlayThenLose();
        Assert.Single(Said.Split('\n'), line => line == "ad: video");
    }

    [Fact]
    public void SecondLossOfTheSecondLaunchAsksForARating()
    {
        // Only the second of these launches reaches its second loss with rate unset, and the 3 s
        // wait lets the prompt replace the menu.
        Start(rate: null);
        Start(rate: null);
        PlayThenLose();
        PlayThenLose();
        Do("wait 3");
        Assert.True(Shows("RateText") && Shows("OKButton") && Shows("LaterButton"));
        Assert.False(Shows("PlayButton"));
        Assert.Contains("open: market://", Do("tap OKButton", "wait 0.5"));
        Assert.True(Shows("TitleText") && Shows("PlayButton"));
        Assert.False(Shows("RateText"));

        // After OK no later launch shows the prompt.
        Start(rate: null);
        PlayThenLose();
        PlayThenLose();
        Do("wait 3");
        Assert.False(Shows("RateText"));

        // With rate stored as 1 the prompt comes back; Later opens no page and stores 0.
        Start(rate: 1);
        PlayThenLose();
        PlayThenLose();
        Do("wait 3");
        Assert.DoesNotContain("open:", Do("tap LaterButton", "wait 0.5"));
        Assert.True(Shows("TitleText") && Shows("PlayButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
    }

    [Fact]
    public void EveryTenSecondsAPasserByStartsAndBobWalksTheCurve()
    {
        Start();
        var passerBy = Find<Distraction>();
        // halfway is the quadratic Bézier point at t = 0.5 of the three control points: 0.25, 0.5
        // and 0.25 weights.
        Vector3 bob = default, from = default, halfway = 0.25f * passerBy.cp[0].position + 0.5f * passerBy.cp[1].position + 0.25f * passerBy.cp[2].position;
        float closest = float.MaxValue;
        int last = -1, starts = 0;
        bool walked = false;
        // Frames of 0.0167 s are about 60 per second, so the cap is 300 s, and 600 frames between
        // starts is about ten seconds.
        for (int frame = 0; frame < 60 * 300 && !(walked && starts >= 2); frame++)
        {
            bool walking = passerBy.isBobActive;
            string said = Do("wait 0.0167");
            // A start shows either as the Birds particles or as Bob turning active during this
            // frame.
            if (said.Contains("particles: Birds") || !walking && passerBy.isBobActive)
            {
                Assert.True(last < 0 || Math.Abs(frame - last - 600) <= 1, "a passer-by " + (frame - last) + " frames after the last");
                last = frame;
                starts++;
            }
            // Only the first walk is traced; later frames still count starts.
            if (walked)
                continue;
            bob = passerBy.Bob.transform.position;
            if (!walking && passerBy.isBobActive)
                from = bob;
            if (passerBy.isBobActive)
                closest = Math.Min(closest, Distance(bob, halfway));
            walked = walking && !passerBy.isBobActive;
        }
        Assert.True(walked && starts >= 2);
        Assert.True(closest < 0.1f, "Bob passed " + closest + " from the curve's halfway point");
        // Bob ends at the control point on the side opposite where he started.
        Vector3 far = from.x < 0 ? passerBy.cp[2].position : passerBy.cp[0].position;
        Assert.True(Distance(bob, far) < 0.1f);
    }
}
