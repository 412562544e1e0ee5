/*
 * Plays each scene through Play.Run with a script of wait, key, mouse, click and screen commands,
 * then reads the printed text. Screens cuts the output into one chunk per screen print, Alpha
 * takes one alpha value from a chunk, and InOrder checks that log lines such as [scene] and
 * [sound] come in sequence. Wait times add up, so each screen is a point on the scene's own clock,
 * picked mid-fade, on hold or after a change. The last test builds small components on a bare host
 * instead of a scene.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs around the game: splash, menu, opening story, epilogue, credits and scene fades, played
/// through the host as a player would, and the small effects (jobs 1 to 5, 16 and 17 of JOBS.md).
/// </summary>
public class SceneJobTests
{
    /// <summary>Each `screen` print, from its scene name to the next print.</summary>
    static string[] Screens(string output)
    {
        // Text before the first screen print is dropped; each chunk starts with the scene name and
        // runs to the next print, so log lines printed after a screen fall into its chunk.
        return output.Split("\nscene ").Skip(1).ToArray();
    }

    /// <summary>The alpha printed for a line starting with what ("fade", "image NAME", ...), or -1.</summary>
    static float Alpha(string screen, string what)
    {
        // Multiline lets ^ match at every line start, so only a line beginning with what counts,
        // and Escape keeps quotes and backslashes literal; for a line "image game_logo alpha 1.00"
        // this returns 1.
        Match m = Regex.Match(screen, "^" + Regex.Escape(what) + " alpha ([0-9.]+)", RegexOptions.Multiline);
        // Invariant culture reads the dot as the decimal separator under any locale; -1 marks that
        // no such line was printed.
        return m.Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : -1;
    }

    static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            // Each search starts after the previous match, so parts must appear in this order and
            // a repeated part needs as many occurrences.
            int next = output.IndexOf(part, at);
            Assert.True(next >= 0, "missing, or out of order: " + part);
            at = next + part.Length;
        }
    }

    [Fact]
    public void SplashSpritesFadeInHoldAndOutThenTheMenuLoads()
    {
        // Screens fall at 0.5, 2.5, 3.6, 6.6, 8.2 and 11.2 s: studio logo fading in, held, fading
        // out, game logo held, game logo faded out with the splash still loaded, then the menu.
        string output = Play.Run("SplashScene", "wait 0.5\nscreen\nwait 2\nscreen\nwait 1.1\nscreen\n" +
                                                "wait 3\nscreen\nwait 1.6\nscreen\nwait 3\nscreen");
        string[] s = Screens(output);
        Assert.InRange(Alpha(s[0], "image studio_logo"), 0.1f, 0.9f);
        Assert.Equal(1f, Alpha(s[1], "image studio_logo"));
        Assert.InRange(Alpha(s[2], "image studio_logo"), 0.1f, 0.9f);
        Assert.Equal(1f, Alpha(s[3], "image game_logo"));
        Assert.Equal(0f, Alpha(s[4], "image game_logo"));
        Assert.StartsWith("SplashScene", s[4]);
        Assert.StartsWith("MenuScene", s[5]);
    }

    [Fact]
    public void MenuHighlightsMovesWrapsFollowsTheMouseLoadsAndQuits()
    {
        string output = Play.Run("MenuScene",
            "wait 3\nscreen\nkey DownArrow\nwait 0.3\nscreen\nkey DownArrow\nkey DownArrow\nwait 0.3\nscreen\n" +
            "key UpArrow\nwait 0.3\nscreen\nmouse 640 360\nwait 0.3\nscreen\nkey KeypadEnter\nwait 3\n" +
            "key Return\nwait 3\nmouse 640 298\nclick\nwait 1\nscreen");
        string[] s = Screens(output);
        // Start is lit first; Down gives Credits; two Downs wrap through Exit to Start; Up wraps
        // to Exit; the mouse at 640, 360 lights Credits. Lit entries print alpha 1 and the others
        // 0.3.
        string[] lit = { "Start", "Credits", "Start", "Exit", "Credits" };
        // Six screen commands yield five screens, because the one after the click that quits
        // prints nothing.
        Assert.Equal(lit.Length, s.Length);
        for (int i = 0; i < lit.Length; i++)
            foreach (string entry in new[] { "Start", "Credits", "Exit" })
                Assert.Equal(entry == lit[i] ? 1f : 0.3f, Alpha(s[i], "text \"" + entry + "\""));
        InOrder(output, "[scene] MenuScene", "[scene] CreditScene", "[scene] MenuScene");
        // The menu loads twice, but its OP sound plays once.
        Assert.Single(Regex.Matches(output, @"\[sound\] OP"));
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void OpeningShowsEachLineWithItsColourAndSoundClickSkipsThenTheGameLoads()
    {
        string output = Play.Run("OpeningScene", "wait 0.6\nscreen\nclick\nwait 0.6\nscreen\nclick\nwait 0.2\nscreen\n" +
                                                 "wait 3\nscreen\nwait 3\nscreen\nwait 3\nscreen\nclick\nwait 0.3\nscreen\nwait 6");
        string[] s = Screens(output);
        Assert.Contains("text \"Opening line 1\" alpha 1.00 color FFFFFF", s[0]);
        Assert.Contains("text \"Opening line 2\" alpha 1.00 color FFFFFF", s[1]);
        Assert.InRange(Alpha(s[2], "text \"Opening line 3 (a voice)\""), 0.1f, 0.9f);
        Assert.Contains("color FF0000", s[2]);
        Assert.Contains("sound opening_voice", s[2]);
        Assert.Contains("text \"Opening line 4\"", s[3]);
        Assert.Contains("text \"Opening line 5 (the starter)\"", s[4]);
        Assert.Contains("text \"Opening line 6 (the starter again)\"", s[5]);
        // A click while the last line fades in hides it for good.
        Assert.Contains("text \"Opening line 6 (the starter again)\" alpha 0.00", s[6]);
        InOrder(output, "[sound] opening_voice", "[sound] effect_starter", "[sound] effect_starter", "[scene] GameScene");
    }

    [Fact]
    public void EpilogueTellsTheSavedEndingWithItsClosingSoundsThenTheCreditsLoad()
    {
        foreach (string ending in new[] { "TRUE_ENDING", "BAD_ENDING" })
        {
            string output = Play.Run("EpilogueScene", "wait 0.6\nscreen\nwait 3\nscreen\nwait 3\nscreen\nwait 25",
                                     () => PlayerPrefs.SetString("Ending", ending));
            string name = ending == "TRUE_ENDING" ? "True" : "Bad";
            string[] s = Screens(output);
            Assert.Contains("text \"" + name + " ending line 1\" alpha 1.00 color FFFFFF", s[0]);
            Assert.Contains("text \"" + name + " ending line 2\" alpha 1.00 color FF0000", s[1]);
            Assert.Contains("text \"" + name + " ending line 3\"", s[2]);
            if (name == "Bad")
                InOrder(output, "[sound] ending_voice", "[sound] jumpscare_1", "[sound] car_crash", "[scene] CreditScene");
            else
                InOrder(output, "[sound] ending_voice", "[sound] car_crash", "[scene] CreditScene");
            Assert.Equal(name == "Bad", output.Contains("jumpscare_1"));
        }
    }

    [Fact]
    public void CreditsFadeEachLineThenTheLogoThenTheMenuReturnGoesAtOnce()
    {
        string output = Play.Run("CreditScene", "wait 1\nscreen\nwait 3\nscreen\nwait 3\nscreen\nwait 2.5\nscreen\n" +
                                                "wait 2\nscreen\nwait 2.5\nscreen\nwait 2\nscreen\nwait 4");
        string[] s = Screens(output);
        Assert.Equal(1f, Alpha(s[0], "text \"Credit line 1\\nsecond row\""));
        Assert.Equal(1f, Alpha(s[1], "text \"Credit line 2\""));
        Assert.Equal(1f, Alpha(s[2], "text \"Credit line 3\""));
        Assert.Equal(0f, Alpha(s[3], "text \"Credit line 3\""));
        Assert.Equal(0f, Alpha(s[3], "sprite logo_maxi"));
        Assert.InRange(Alpha(s[4], "sprite logo_maxi"), 0.1f, 0.9f);
        Assert.Equal(1f, Alpha(s[5], "sprite logo_maxi"));
        Assert.InRange(Alpha(s[6], "sprite logo_maxi"), 0.1f, 0.9f);
        Assert.StartsWith("CreditScene", s[6]);
        Assert.Contains("[scene] MenuScene", s[6]);

        // Return at 3 s leaves at once: the next screen, 2.5 s later, is already the menu.
        output = Play.Run("CreditScene", "wait 3\nkey Return\nwait 2.5\nscreen");
        Assert.StartsWith("MenuScene", Screens(output)[0]);
    }

    [Fact]
    public void ASceneChangeFadesOutThenTheNewSceneFadesIn()
    {
        string output = Play.Run("MenuScene", "wait 3\nscreen\nkey KeypadEnter\nwait 0.3\nscreen\nwait 0.6\nscreen\n" +
                                              "wait 1.8\nscreen\nwait 0.6\nscreen\nwait 2\nscreen");
        string[] s = Screens(output);
        // A result of -1 means no fade line was printed, so no fade runs on the settled menu.
        Assert.Equal(-1f, Alpha(s[0], "fade"));
        // 0.3 and 0.9 s after the key the fade rises over the menu; at 2.7 s the opening scene
        // shows with the fade, lower by 3.3 s and gone by 5.3 s.
        Assert.True(Alpha(s[1], "fade") > 0 && Alpha(s[2], "fade") > Alpha(s[1], "fade"));
        Assert.StartsWith("MenuScene", s[2]);
        Assert.StartsWith("OpeningScene", s[3]);
        Assert.True(Alpha(s[4], "fade") < Alpha(s[3], "fade"));
        Assert.Equal(-1f, Alpha(s[5], "fade"));
    }

    [Fact]
    public void SmallEffectsShakeFaceTheCameraForwardInteractTellDialogueAndShuffle()
    {
        EngineHost.Reset();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        CameraShake shake = new GameObject("Shaken").AddComponent<CameraShake>();
        shake.transform.position = new Vector3(1, 2, 3);
        Billboard board = new GameObject("Board").AddComponent<Billboard>();
        board.transform.position = new Vector3(5, 0, 0);
        PlayerController player = new GameObject("Player").AddComponent<PlayerController>();
        GameObject line = new GameObject("Dialogue");
        line.transform.parent = player.transform;
        TextMesh text = line.AddComponent<TextMesh>();
        line.AddComponent<PopUpText>();
        List<PlayerController.InteractionType> heard = new List<PlayerController.InteractionType>();
        player.OnInteracting += heard.Add;

        EngineHost.Step(1f / 60f);
        EngineHost.Step(1f / 60f);
        // Two frames in, the shake has moved its object; half a second later it is back exactly at
        // its start.
        Assert.NotEqual(new Vector3(1, 2, 3), shake.transform.position);
        Play.Frames(0.5f);
        Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);

        Vector3 before = board.transform.forward;
        board.Rotate = true;
        EngineHost.Step(1f / 60f);
        // One frame turns the board's forward to point at the camera and clears Rotate, so it
        // turns once per request.
        Assert.True(Vector3.Distance(board.transform.forward, (camera.transform.position - board.transform.position).normalized) < 0.001f);
        Assert.True(Vector3.Distance(before, board.transform.forward) > 0.1f);
        Assert.False(board.Rotate);

        player.Interact(PlayerController.InteractionType.TakeItem);
        Assert.Equal(new[] { PlayerController.InteractionType.TakeItem }, heard);
        player.TellDialogue("Who is there?");
        Play.Frames(1f);
        // TellDialogue writes to the TextMesh on the player's child object, which is fully opaque
        // after a second.
        Assert.Equal("Who is there?", text.text);
        Assert.Equal(1f, text.color.a);

        int[] numbers = Enumerable.Range(1, 10).ToArray();
        // A seeded Random gives the same order on every run; the result differs from the input but
        // holds the same numbers.
        int[] shuffled = numbers.Shuffle(new System.Random(7)).ToArray();
        Assert.NotEqual(numbers, shuffled);
        Assert.Equal(numbers, shuffled.OrderBy(n => n));
    }
}
