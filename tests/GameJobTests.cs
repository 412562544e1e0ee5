/*
 * Plays the game scene from scripted player input and checks both the printed output and the
 * game's own objects. Each test hands a command script to Run, which passes it to Play.Run for
 * "GameScene" and, through a handler on EngineHost.Tick, runs the given acts in order to read or
 * change the game mid-play. The returned text is cut up by Screen, which takes one `screen` dump,
 * and Count, which counts occurrences. Done, Started, Named and Play.Find read the game after the
 * run has ended.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>
/// Jobs 6 to 15 of JOBS.md played in the game scene through the host with a player's input (the
/// look, click and gesture paths of host/GameScene.cs), checked on what shows, sounds and loads
/// and on the objectives the game holds; then the ghost spawner's counter bands.
/// </summary>
public class GameJobTests
{
    // Two story lines, the map and its picture, the glovebox, then a click on the business card.
    const string ToCard =
        "wait 20.5\nlook -20 -10\nclick\nwait 1.5\nclick\nwait 1.5\n" +
        "look 40 -10\nclick\nwait 1\nlook 10 0\nclick\nwait 0.5\n";
    // Drawn, the card's picture slides in; a click puts a picture away.
    const string DragLine = "mouse 515 360\nhold\nmouse 565 360\nmouse 615 360\nmouse 665 360\nmouse 715 360\nmouse 765 360\nrelease\nwait 2\n";
    const string PutAway = "click\nwait 1.5\n";
    // From the card: the phone (its dialogue runs 10 s, then its picture is put away) ...
    const string Phone = PutAway + "look -50 0\nclick\nwait 10.5\n" + PutAway;
    // ... then the door's half circle; the view ends on the door.
    const string Door = "look -10 20\nclick\nwait 0.5\nmouse 550 360\nhold\nmouse 577 423\nmouse 640 450\nmouse 703 423\nmouse 730 360\nrelease\nwait 1\n";

    /// <summary>
    /// Completed, as CheckObjective reports it for the STAGE1 mission. Started below asks by the
    /// mission's and objective's names instead, and the tests use it for objectives that are opened
    /// but not yet completed: at the end of the first test FIND_MAP is started but not done.
    /// </summary>
    static bool Done(PB.OBJECTIVES objective)
    {
        return UserMissionManager.Instance.CheckObjective(PB.MISSIONS.STAGE1, objective);
    }

    static bool Started(PB.OBJECTIVES objective)
    {
        return UserMissionManager.Instance.CheckNaiveObjective("STAGE1", objective.ToString());
    }

    /// <summary>From that many seconds of game time on.</summary>
    static System.Func<bool> At(float seconds)
    {
        return () => Time.time >= seconds;
    }

    /// <summary>
    /// Plays the game scene. Each act runs once, in turn, one a frame, in the first frame its
    /// condition holds: to read the game mid-run, or to set the game's public fields.
    /// </summary>
    static string Run(string commands, params (System.Func<bool> when, System.Action act)[] acts)
    {
        // next is shared by every frame's call of tick, so acts run strictly in order and at most
        // one per frame. An act whose condition already holds still waits for all acts before it.
        // For example, with (At(1), a) and (() => true, b), b runs in the frame after a, not in
        // the first frame.
        int next = 0;
        System.Action<float> tick = dt =>
        {
            if (next < acts.Length && acts[next].when())
                acts[next++].act();
        };
        // The handler goes in through Play.Run's third argument and comes off in finally, so a
        // failing run leaves nothing on the static Tick event for the next test. "\r\n" becomes
        // "\n" so that asserts spanning several lines match on any platform.
        try { return Play.Run("GameScene", commands, () => EngineHost.Tick += tick).Replace("\r\n", "\n"); }
        finally { EngineHost.Tick -= tick; }
    }

    /// <summary>The lines the n-th `screen` printed, from 0.</summary>
    static string Screen(string output, int n)
    {
        string[] lines = output.Split('\n');
        // A dump starts at a line beginning with "scene "; the "[scene]" load lines don't match,
        // since they begin with a bracket. ElementAt throws when the output has fewer than n + 1
        // dumps, so Screen(output, 2) needs three `screen` commands.
        int start = lines.Select((l, i) => l.StartsWith("scene ") ? i : -1).Where(i => i >= 0).ElementAt(n);
        string[] shown = { "text ", "image ", "sprite ", "fade ", "sound " };
        // The dump ends at the first line that starts with none of these prefixes, so log lines
        // printed after it are not part of it.
        return string.Join("\n", lines.Skip(start + 1).TakeWhile(l => shown.Any(l.StartsWith)));
    }

    static int Count(string output, string text)
    {
        // Splitting on the text gives one more part than there are occurrences: "ab ab" split on
        // "ab" gives three parts, so the count is 2.
        return output.Split(text).Length - 1;
    }

    static GameObject Named(string name)
    {
        // Null when no game object has that name.
        return EngineHost.AllGameObjects.FirstOrDefault(g => g.name == name);
    }

    [Fact]
    public void TheGameStartsWithAmbienceTwoStoryLinesTenSecondsApartThenTheMapObjective()
    {
        // Starts true, so Assert.False below fails if the act never ran; the act reads the
        // objective at 19.9 s.
        bool doneEarly = true;
        // The two screens come after 10.6 s and 20.6 s of waiting.
        string output = Run("wait 10.6\nscreen\nwait 10\nscreen\n",
            (At(19.9f), () => doneEarly = Done(PB.OBJECTIVES.STAGE1_START_PLAYING)));

        Assert.StartsWith("[scene] GameScene\n[sound] Ambience\n", output);
        Assert.Contains("text \"Story 1: the car broke down on a road through the forest.\" alpha 1.00", Screen(output, 0));
        Assert.DoesNotContain("Story 2", Screen(output, 0));
        Assert.Contains("text \"Story 2: there must be a map somewhere on the dashboard.\" alpha 1.00", Screen(output, 1));
        Assert.False(doneEarly);
        Assert.True(Done(PB.OBJECTIVES.STAGE1_START_PLAYING));
        Assert.True(Started(PB.OBJECTIVES.STAGE1_FIND_MAP));
        Assert.False(Done(PB.OBJECTIVES.STAGE1_FIND_MAP));
    }

    [Fact]
    public void ObjectivesFollowTheStoryShowTheDoorAndTheNoteTriggerReportsOnceEvenAfterAReload()
    {
        string[] obtained = null;
        // The first act fills obtained in the frame GET_NOTE first counts as done, then asks for a
        // reload. The second act runs in the following frame and turns the note trigger on again,
        // to check that it does not report a second time.
        string output = Run(ToCard + DragLine + "screen\n" + Phone + "screen\n" + Door + "wait 1\n",
            (() => Done(PB.OBJECTIVES.STAGE1_GET_NOTE), () =>
            {
                // Enum.GetValues returns the values in order and Where keeps that order, so the
                // expected list follows PB.OBJECTIVES.
                obtained = System.Enum.GetValues(typeof(PB.OBJECTIVES)).Cast<PB.OBJECTIVES>().Where(Done).Select(o => o.ToString()).ToArray();
                UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
            }),
            (() => true, () => Named("NoteTrigger").SetActive(true)));

        Assert.Equal(new[] { "STAGE1_START_PLAYING", "STAGE1_FIND_MAP", "STAGE1_GET_BUSINESS_CARD", "STAGE1_CALL_MECHANIC", "STAGE1_GET_NOTE" }, obtained);
        Assert.DoesNotContain("sprite Door", Screen(output, 0));
        Assert.Contains("sprite Door", Screen(output, 1));
        // One load at the start and one from the act's LoadScene.
        Assert.Equal(2, Count(output, "[scene] GameScene"));
        Assert.Equal(1, Count(output, "TRIGGERED STAGE1 STAGE1_GET_NOTE"));
        Assert.Null(Named("NoteTrigger"));
    }

    [Fact]
    public void TheCrosshairTurnsToAHandOverAnItemAndAClickUsesIt()
    {
        // Screens 0 to 4 are: over the lamp, after clicking it, after the click on the locked
        // glovebox, looking away, and after the map click.
        string output = Run(
            "wait 0.7\nlook 20 20\nscreen\nclick\nwait 1\nscreen\n" +      // the lamp
            "look 0 -40\nclick\nwait 0.2\nscreen\nlook -20 20\nscreen\n" +  // the glovebox, locked before the map
            "wait 20\nlook -20 -10\nclick\nwait 1.2\nscreen\n");             // the map

        Assert.Contains("image Hand alpha 1.00", Screen(output, 0));
        Assert.Contains("sprite LampOff", Screen(output, 0));
        Assert.DoesNotContain("sprite LampLight", Screen(output, 0));
        Assert.Contains("sprite LampLight alpha 1.00", Screen(output, 1));
        Assert.Contains("sprite LampOn alpha 1.00", Screen(output, 1));
        Assert.Contains("[sound] door_locked", output);
        Assert.Contains("sprite Locked alpha 1.00", Screen(output, 2));
        Assert.DoesNotContain("sprite BusinessCard", Screen(output, 2));
        Assert.Contains("image Normal alpha 1.00", Screen(output, 3));
        Assert.Contains("image Map alpha 1.00", Screen(output, 4));
        // The trailing space matches only a sprite named exactly Map, not longer names that begin
        // with Map.
        Assert.DoesNotContain("sprite Map ", Screen(output, 4));
        Assert.True(Done(PB.OBJECTIVES.STAGE1_FIND_MAP));
    }

    [Fact]
    public void TheLineGestureCancelsOnARightClickFailsOffThePathAndUsesTheCardWhenDrawn()
    {
        // "click 1" is the right click the test name speaks of. The next gesture goes down to y
        // 420, off the line, before jumping to its end, so it fails and screen 1 still shows the
        // card and the gesture's start.
        string output = Run(ToCard +
            "click 1\nwait 0.2\nscreen\nclick\nwait 0.5\n" +
            "mouse 515 360\nhold\nmouse 515 420\nmouse 765 360\nrelease\nwait 1.5\nscreen\n" +
            DragLine + "screen\n");

        Assert.DoesNotContain("image Cancel", Screen(output, 0));
        Assert.DoesNotContain("sprite Start", Screen(output, 0));
        Assert.Contains("image Hand alpha 1.00", Screen(output, 0));
        Assert.Contains("image Cancel", Screen(output, 1));
        Assert.Contains("sprite Start", Screen(output, 1));
        Assert.Contains("sprite BusinessCard", Screen(output, 1));
        Assert.DoesNotContain("sprite BusinessCard", Screen(output, 2));
        Assert.DoesNotContain("sprite Start", Screen(output, 2));
        Assert.Contains("image BusinessCard alpha 1.00", Screen(output, 2));
        Assert.True(Done(PB.OBJECTIVES.STAGE1_GET_BUSINESS_CARD));
    }

    [Fact]
    public void TheViewTurnsWithinTheSeatsLimitsAndPushingPastTheEdgeMovesToTheNextSeat()
    {
        // BACK differs from the expected FRONT_DOWN, so a passing assert shows that the act really
        // read the value.
        CameraLookPosition facing = CameraLookPosition.BACK;
        float tilt = 0;
        // Before the first screen the view turns 100 and then five times 10; before the second it
        // turns six more times 10, by which point the seat has changed.
        string output = Run("look -10 -30\nwait 0.5\nlook 0 -100\nwait 0.5\nlook 0 40\n" +
            "look 100 0\nlook 10 0\nlook 10 0\nlook 10 0\nlook 10 0\nlook 10 0\nscreen\n" +
            "look 10 0\nlook 10 0\nlook 10 0\nlook 10 0\nlook 10 0\nlook 10 0\nwait 1\nscreen\nlook 45 0\nwait 0.1\n",
            (At(0.3f), () => facing = Play.Find<PlayerCameraLookDetection>()._CameraLook),
            (At(0.8f), () => tilt = Camera.main.transform.parent.localEulerAngles.x));

        Assert.Equal(CameraLookPosition.FRONT_DOWN, facing);
        Assert.Equal(60, tilt, 1);
        Assert.Contains("image TurnRight alpha 0.50", Screen(output, 0));
        Assert.Contains("image TurnRight alpha 0.00", Screen(output, 1));
        Assert.Equal(2, Play.Find<PositionController>().CurrentPosition);
        Assert.InRange(Camera.main.fieldOfView, 30f, 30.5f);
        Transform rig = Play.Find<FreeLookCam>().transform;
        Assert.Equal(5, rig.position.y, 1);
        Assert.Equal(127.5f, rig.eulerAngles.y, 1);
        Assert.Equal(CameraLookPosition.BACK_RIGHT, Play.Find<PlayerCameraLookDetection>()._CameraLook);
    }

    [Fact]
    public void AfterTheFirstGhostTheSpawnerScaresAndTheLampRepelsTheGhostAtItsLocation()
    {
        string output = Run("wait 34\n");
        GhostSpawner spawner = Play.Find<GhostSpawner>();
        Assert.Contains("FIRST GHOST", output);
        Assert.False(spawner.IsShowingFirstGhost);
        Assert.Contains(spawner.GhostActionType, new[] { ActionType.SHOWING_SOUND, ActionType.SHOWING_RUNNING_GHOST });
        Assert.True(output.Contains("[sound] ghost_sound_1") || output.Contains("GHOST RUN"));

        // Two ghosts shown as the spawner shows one; the lamp repels at UP and NONE.
        Ghost up = null, front = null;
        // A fresh run, so At(1) is one second into it. Each ghost is taken from the index of its
        // GhostLocation value in this run's spawner, and the UP and FRONT ghosts are shown
        // together before the lamp is clicked.
        output = Run("wait 1\nlook 20 20\nclick\nwait 2\n", (At(1), () =>
        {
            Ghost[] ghosts = Play.Find<GhostSpawner>().Ghosts;
            up = ghosts[(int)GhostLocation.UP];
            front = ghosts[(int)GhostLocation.FRONT];
            up.gameObject.SetActive(true);
            front.gameObject.SetActive(true);
        }));
        Assert.False(up.gameObject.activeSelf);
        Assert.True(front.gameObject.activeSelf);
        Assert.Equal(1, Count(output, "[sound] Ghost Die"));
    }

    [Fact]
    public void AGhostInSightCostsHealthOutOfSightItComesBackAndAtZeroTheGameIsOver()
    {
        float inSight = 0;
        // Health is sampled at 22.4 s while the ghost is in view; after the look away it must have
        // risen above that sample.
        Run("wait 22.5\nlook -40 0\nwait 2\n", (At(22.4f), () => inSight = Play.Find<Health>().Value));
        Assert.True(inSight < 100);
        Assert.True(Play.Find<Health>().Value > inSight);

        // Damage is 100 from the first frame, and the game over load must be the last line of
        // output.
        string output = Run("wait 25\n", (At(0), () => Play.Find<Fear>().Damage = 100));
        Assert.Contains("[sound] jumpscare_1", output);
        Assert.EndsWith("[scene] GameOverScene\n", output);
    }

    [Fact]
    public void TheWindowGhostSeenFromTheRightSeatSetsOffTheJumpScareAndVanishes()
    {
        // A look of 40, twelve of 10 and, after a second, another 40: 200 to the right in all.
        string output = Run("look 40 0\n" + string.Concat(Enumerable.Repeat("look 10 0\n", 12)) + "wait 1\nlook 40 0\nwait 0.5\nscreen\nwait 2\nscreen\n");

        Assert.Contains("sprite GhostWindow", Screen(output, 0));
        Assert.Contains("[sound] badend_ghost_1", output);
        Assert.Contains("[sound] jumpscare_1", output);
        Assert.Contains("sprite JumpScare", Screen(output, 1));
        Assert.DoesNotContain("sprite GhostWindow", Screen(output, 1));
    }

    [Fact]
    public void EachKeyUseWithEverythingOffShowsAMemoryAndTheLastSavesTheTrueEndingAndLoadsTheEpilogue()
    {
        // The key (from the door), then the lamp it switched on back off, then the key again.
        const string UseKey = "click\nwait 1.5\nscreen\nwait 1\nlook 10 40\nclick\nwait 1\nlook -10 -40\n";
        // Each UseKey fills one screen, 0 and 1, with a memory; the final click is the last key
        // use. The act leaves only the lamp among RandomItems.
        string output = Run(ToCard + DragLine + Phone + Door + "look 40 -20\n" + UseKey + UseKey + "click\nwait 3\n",
            (At(0), () => ItemManager.Instance.RandomItems.RemoveAll(i => i.TItem.name != "Lamp")));  // the one a key use can switch on

        Assert.Contains("sprite Memory1 alpha 1.00", Screen(output, 0));
        Assert.Contains("sprite LampOn", Screen(output, 0));
        Assert.Contains("sprite Memory2 alpha 1.00", Screen(output, 1));
        Assert.Equal("TRUE_ENDING", PlayerPrefs.GetString("Ending"));
        Assert.Contains("[scene] EpilogueScene", output);
    }

    [Fact]
    public void TheMapHintComesEachWaitUntilTheMapIsFoundEvenWhenItsObjectiveIsNotifiedTwice()
    {
        // At 21 s the act sends the FIND_MAP objective event by hand, long before the map is
        // clicked after 52 s, so the objective is notified twice; each hint must still appear
        // exactly once.
        string output = Run("wait 52\nlook -20 -10\nclick\nwait 1.5\nclick\nwait 35\n",
            (At(0), () => Play.Find<Fear>().Damage = 0),
            (At(21), () => EventManager.Instance.TriggerEvent(new ObjectiveEvent(PB.MISSIONS.STAGE1, PB.OBJECTIVES.STAGE1_FIND_MAP, true))));

        Assert.True(Done(PB.OBJECTIVES.STAGE1_FIND_MAP));
        Assert.Equal(1, Count(output, "Hint: the map must be on the dashboard."));
        Assert.Equal(1, Count(output, "Hint: look down to the left."));
    }

    [Fact]
    public void WithTheCardThePhoneTalksLineByLineAndOpensTheObjectivesWithoutItShowsItsOwnLine()
    {
        // The screens come 2.6 s into the call, after a click elsewhere while the phone talks, and
        // 0.6 s after a click during the last line.
        string output = Run(ToCard + DragLine + PutAway + "look -50 0\nclick\nwait 2.6\nscreen\nlook 30 0\nclick\nscreen\nwait 3.2\nclick\nwait 0.6\nscreen\nwait 5\n");

        Assert.Contains("text \"Phone: Hello, Joe's garage.\" alpha 1.00", Screen(output, 0));
        Assert.Contains("image Handphone alpha 1.00", Screen(output, 0));
        Assert.Contains("sound phone_1", Screen(output, 0));
        Assert.Contains("image Hand alpha 1.00", Screen(output, 1));
        Assert.Contains("text \"Phone: Your car broke down? Where are you?\"", Screen(output, 1));
        Assert.DoesNotContain("sound phone_1", Screen(output, 1));
        // A click while the last line fades in hides it for good.
        Assert.Contains("text \"Phone: I'll come. Leave a note on the door.\" alpha 0.00", Screen(output, 2));
        Assert.Contains("[sound] phone_3", output);
        Assert.True(Started(PB.OBJECTIVES.STAGE1_START_CAR));
        Assert.True(Started(PB.OBJECTIVES.STAGE1_BREAK_RADIO));
        Assert.True(Done(PB.OBJECTIVES.STAGE1_CALL_MECHANIC));
        Assert.True(Started(PB.OBJECTIVES.STAGE1_GET_NOTE));

        // A fresh run without the card; START_CAR, opened by the call above, shows as not started
        // here.
        output = Run("wait 1\nlook -20 -20\nclick\nwait 1\nscreen\n");
        Assert.Contains("text \"No signal, and no number to call anyway.\" alpha 1.00", Screen(output, 0));
        Assert.DoesNotContain("phone_1", output);
        Assert.False(Started(PB.OBJECTIVES.STAGE1_START_CAR));
    }

    [Fact]
    public void TheSpawnersCounterBandsPickASoundNothingInAGapAndNeverARunningGhostLate()
    {
        GhostSpawner spawner = null;
        // As after the first ghost, with 0.5 s left to count down.
        System.Action release = () =>
        {
            // release sets spawner anew in each run, so the asserts after each Run read that run's
            // spawner.
            spawner = Play.Find<GhostSpawner>();
            spawner.IsShowingFirstGhost = false;
            spawner._TimeWait = 0.5f;
        };

        // A counter of 0 leads to the ghost sound.
        string output = Run("wait 1\n", (At(0), () => { release(); spawner.SpawnCounter = 0; }));
        Assert.Equal(ActionType.SHOWING_SOUND, spawner.GhostActionType);
        Assert.Contains("[sound] ghost_sound_1", output);

        // 3 in the gap between rangeMedium (1..2) and rangeAkhir (5..).
        output = Run("wait 3\n", (At(0), () => { release(); spawner.rangeAkhir.min = 5; spawner.SpawnCounter = 3; }));
        // A counter of 3 falls in no band, so no action is picked, checking stops and the
        // countdown ends between -0.1 and 0.
        Assert.Equal(ActionType.NONE, spawner.GhostActionType);
        Assert.False(spawner.IsChecking);
        Assert.InRange(spawner._TimeWait, -0.1f, 0f);
        Assert.DoesNotContain("ghost_sound_1", output);
        Assert.DoesNotContain("GHOST RUN", output);

        // With the story's final count reached the countdown is 0, so a scare follows each one.
        output = Run("wait 60\n", (At(0), () =>
        {
            release();
            spawner.SpawnCounter = 3;
            spawner._storyProgression.CurrentFinal = spawner._storyProgression.NeedFinal;
            Play.Find<Fear>().Damage = 0;
        }));
        // At least seven more counts in 60 s, and none of them a running ghost.
        Assert.True(spawner.SpawnCounter >= 10);
        Assert.NotEqual(ActionType.SHOWING_RUNNING_GHOST, spawner.GhostActionType);
        Assert.DoesNotContain("GHOST RUN", output);

        // Facing back left, which names no ghost, with every story item on: ghosts show only where
        // no story item is. The countdown is cut short so that many scares follow.
        var shown = new System.Collections.Generic.HashSet<GhostLocation>();
        // Runs every frame once added: it records each ghost that is active and, while the spawner
        // counts down, caps its wait at 0.1 s.
        System.Action<float> watch = dt =>
        {
            foreach (Ghost ghost in spawner.Ghosts)
                if (ghost.gameObject.activeSelf) shown.Add(ghost._GhostLocation);
            if (spawner.IsChecking) spawner._TimeWait = System.Math.Min(spawner._TimeWait, 0.1f);
        };
        try
        {
            // The act adds watch at 1 s; finally removes it, because Run takes off only its own
            // handler.
            Run("wait 60\n", (At(1), () =>
            {
                release();
                spawner.SpawnCounter = 3;
                foreach (StoryProgression.StoryItem item in spawner._storyProgression.StoryItems)
                    item.Activated = true;
                FreeLookCam look = Play.Find<FreeLookCam>();
                // With FreeLookCam off, player input cannot turn the rig away from the 225-degree
                // yaw set next.
                look.enabled = false;
                look.transform.rotation = Quaternion.Euler(0, 225, 0);
                Play.Find<Fear>().Damage = 0;
                EngineHost.Tick += watch;
            }));
        }
        finally { EngineHost.Tick -= watch; }
        Assert.NotEmpty(shown);
        // With every story item on, no ghost may show at FRONT, UP or DOWN.
        Assert.Empty(shown.Intersect(new[] { GhostLocation.FRONT, GhostLocation.UP, GhostLocation.DOWN }));
    }
}
