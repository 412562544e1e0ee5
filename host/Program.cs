// The start: Unity's part of the game. Loads a scene, then reads commands one a line
// (wait, key, mouse, click, hold, release, look, screen) and runs frames of 1/60 s.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame's length; every Step advances time by this, so "wait 1" runs 60 frames.
    /// </summary>
    const float Frame = 1f / 60f;

    /// <summary>
    /// The scene comes from the first argument, or SplashScene if there is none. Builders are
    /// registered before Run so that LoadScene can find the scene by name. The exit code is 0 even
    /// after an error.
    /// </summary>
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "SplashScene";
        Scenes.RegisterAll();
        Run(Console.In, Console.Out, scene);
        return 0;
    }

    /// <summary>
    /// Loads the scene and runs the commands read from input until its end or Application.Quit.
    /// Every input command advances frames: key, mouse, hold, release and look one, click two.
    /// </summary>
    public static void Run(TextReader input, TextWriter output, string scene)
    {
        // Output is set before the load, so lines EngineHost writes while building the scene also
        // reach the output.
        EngineHost.Output = line => output.WriteLine(line);
        // If the scene fails to load, one error line is written and no input is read.
        try { EngineHost.LoadScene(scene); }
        catch (Exception e) { output.WriteLine("error: cannot load scene " + scene + ": " + e.Message); return; }

        string line;
        // Quit is checked before each read, so no line is taken from input after the game asks to
        // quit.
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped; this also ensures cmd[0] exists
            // below.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // A null separator splits on any whitespace. An exception from a bad line is reported
            // with that line, and the remaining lines still run.
            try { Execute(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries), output); }
            catch (Exception e) { output.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message); }
        }
        output.Flush();
    }

    static void Execute(string[] cmd, TextWriter output)
    {
        switch (cmd[0])
        {
            case "wait":
                if (cmd.Length != 2) { Usage(output, "wait SECONDS"); return; }
                // Seconds are rounded to whole frames: 0.5 gives 30 frames, 0.01 gives 1 (0.6
                // rounded), and 0 or a negative value runs no frame. The loop stops early once a
                // quit is requested.
                int frames = (int)Math.Round(Number(cmd[1]) / Frame);
                for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Step(Frame);
                break;
            case "key":
                KeyCode key;
                // The name is matched ignoring case, so "return" and "Return" are the same key.
                if (cmd.Length != 2 || !Enum.TryParse(cmd[1], true, out key)) { Usage(output, "key NAME (a KeyCode, e.g. Return, DownArrow)"); return; }
                EngineHost.PressKey(key);
                EngineHost.Step(Frame);
                break;
            case "mouse":
                if (cmd.Length != 3) { Usage(output, "mouse X Y"); return; }
                EngineHost.SetMousePosition(Number(cmd[1]), Number(cmd[2]));
                EngineHost.Step(Frame);
                break;
            case "click":
                // The button defaults to 0, and a fraction is truncated (1.7 becomes 1). Down and
                // up fall on separate frames, so the game sees the press before the release.
                int button = cmd.Length > 1 ? (int)Number(cmd[1]) : 0;
                EngineHost.SetMouseButton(button, true);
                EngineHost.Step(Frame);
                EngineHost.SetMouseButton(button, false);
                EngineHost.Step(Frame);
                break;
            case "hold":
            case "release":
                // Both hold and release act on button 0, and any further words are ignored.
                EngineHost.SetMouseButton(0, cmd[0] == "hold");
                EngineHost.Step(Frame);
                break;
            case "look":
                if (cmd.Length != 3) { Usage(output, "look DX DY"); return; }
                EngineHost.SetAxes(Number(cmd[1]), Number(cmd[2]));
                EngineHost.Step(Frame);
                break;
            case "screen":
                // screen only reports and advances no frame.
                PrintScreen(output);
                break;
            default:
                output.WriteLine("error: unknown command " + cmd[0] + " (wait, key, mouse, click, hold, release, look, screen)");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale. Text that is not a number
    /// throws, and Run reports it.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Usage(TextWriter output, string usage) { output.WriteLine("error: usage: " + usage); }

    /// <summary>What shows, in object creation order: the scene, each text on an active object with
    /// its alpha and colour (RGB hex), each enabled image and sprite with its sprite's name and alpha,
    /// the screen fader's cover while not clear, and each sound playing.</summary>
    static void PrintScreen(TextWriter output)
    {
        output.WriteLine("scene " + EngineHost.CurrentScene);
        foreach (GameObject go in EngineHost.AllGameObjects)
        {
            // Unity's null check also catches destroyed objects. Inactive objects and their
            // components are left out.
            if (go == null || !go.activeInHierarchy) continue;
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                output.WriteLine("text " + Quote(text.text) + " alpha " + Alpha(text.color) + " color " + Rgb(text.color));
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null && !string.IsNullOrEmpty(mesh.text))
                output.WriteLine("text " + Quote(mesh.text) + " alpha " + Alpha(mesh.color) + " color " + Rgb(mesh.color));
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
                output.WriteLine("image " + SpriteName(image.sprite) + " alpha " + Alpha(image.color));
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled)
                output.WriteLine("sprite " + SpriteName(sprite.sprite) + " alpha " + Alpha(sprite.color));
            GUITexture fade = go.GetComponent<GUITexture>();
            // A cover with alpha 0 is fully clear and is not printed.
            if (fade != null && fade.enabled && fade.color.a > 0)
                output.WriteLine("fade alpha " + Alpha(fade.color));
            // The search includes children, so only sources on go itself are kept; each child
            // prints its own when the loop reaches it.
            foreach (AudioSource audio in go.GetComponentsInChildren<AudioSource>())
                if (audio.gameObject == go && audio.isPlaying)
                    output.WriteLine("sound " + (audio.clip != null ? audio.clip.name : "(no clip)"));
        }
    }

    static string SpriteName(Sprite sprite) { return sprite != null ? sprite.name : "(none)"; }

    /// <summary>
    /// Two decimals are printed, e.g. 0.3 gives "0.30".
    /// </summary>
    static string Alpha(Color c) { return c.a.ToString("0.00", CultureInfo.InvariantCulture); }

    static string Rgb(Color c) { return Hex(c.r) + Hex(c.g) + Hex(c.b); }

    /// <summary>
    /// The value is clamped to 0..1 and scaled to 0..255: 0.5 gives 127.5, which rounds to even as
    /// 128, printed "80". 1 gives "FF".
    /// </summary>
    static string Hex(float v) { return ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2"); }

    /// <summary>
    /// Newlines are escaped so that each text stays on one output line.
    /// </summary>
    static string Quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }
}
