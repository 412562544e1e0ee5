// Stand-in for Unity's UnityEngine input, time and application services (not the real engine):
// Input fed by EngineHost, KeyCode, Time, Screen (fixed 1280x720), Cursor, Application,
// PlayerPrefs (in memory), Debug (prints through EngineHost.Output), Gizmos (nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    KeypadEnter = 271,
    UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
}

public static class Input
{
    internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
    internal static readonly List<(int button, bool down)> pendingButtons = new List<(int, bool)>();
    internal static Vector3? pendingMouse;
    internal static float pendingAxisX, pendingAxisY;

    static HashSet<KeyCode> down = new HashSet<KeyCode>();
    static readonly bool[] held = new bool[7], pressed = new bool[7], released = new bool[7];
    static Vector3 mouse;
    static float axisX, axisY;

    // Applies what the host fed since the last frame.
    internal static void BeginFrame()
    {
        down = new HashSet<KeyCode>(pendingKeys);
        pendingKeys.Clear();
        Array.Clear(pressed, 0, pressed.Length);
        Array.Clear(released, 0, released.Length);
        var seen = new HashSet<int>();
        for (int i = 0; i < pendingButtons.Count; i++)
        {
            var (b, d) = pendingButtons[i];
            if (b < 0 || b >= held.Length) { pendingButtons.RemoveAt(i--); continue; }
            if (!seen.Add(b)) continue;   // one edge per button per frame; the rest wait
            pendingButtons.RemoveAt(i--);
            if (d && !held[b]) { held[b] = true; pressed[b] = true; }
            else if (!d && held[b]) { held[b] = false; released[b] = true; }
        }
        if (pendingMouse.HasValue) { mouse = pendingMouse.Value; pendingMouse = null; }
        axisX = pendingAxisX; axisY = pendingAxisY;
        pendingAxisX = pendingAxisY = 0f;
    }

    internal static void ResetState()
    {
        pendingKeys.Clear(); pendingButtons.Clear(); pendingMouse = null;
        pendingAxisX = pendingAxisY = axisX = axisY = 0f;
        down.Clear();
        Array.Clear(held, 0, held.Length); Array.Clear(pressed, 0, pressed.Length); Array.Clear(released, 0, released.Length);
        mouse = Vector3.zero;
    }

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static bool GetMouseButtonDown(int button) => button >= 0 && button < held.Length && pressed[button];
    public static bool GetMouseButtonUp(int button) => button >= 0 && button < held.Length && released[button];
    public static bool GetMouseButton(int button) => button >= 0 && button < held.Length && held[button];
    public static Vector3 mousePosition => mouse;

    public static float GetAxis(string axisName)
    {
        switch (axisName)
        {
            case "Mouse X": return axisX;
            case "Mouse Y": return axisY;
            // Any other name gives 0 here. Unity instead reads a configured axis such as
            // Horizontal and throws an ArgumentException for a name that is not set up.
            default: return 0f;
        }
    }
}

public static class Time
{
    public static float deltaTime => EngineHost.deltaTime;
    public static float time => (float)EngineHost.time;
}

public static class Screen
{
    /// <summary>
    /// The width is always 1280 here, and the height below is always 720, while Unity reports the
    /// size of the current screen or window.
    /// </summary>
    public static int width => 1280;
    public static int height => 720;
}

public enum CursorLockMode { None = 0, Locked = 1 }
public enum CursorMode { Auto = 0 }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState = CursorLockMode.None;
    /// <summary>
    /// This call does nothing, so the cursor image never changes. In Unity it replaces the cursor
    /// with the texture.
    /// </summary>
    public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
}

public static class Application
{
    /// <summary>Sets EngineHost.QuitRequested.</summary>
    public static void Quit()
    {
        EngineHost.QuitRequested = true;
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static void SetString(string key, string value) => values[key] = value;
    public static string GetString(string key) => values.TryGetValue(key, out string s) && s != null ? s : "";
    public static void DeleteAll() => values.Clear();
}

public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();

    public static void Log(object message) => EngineHost.Output(Text(message));
    public static void LogWarning(object message) => EngineHost.Output("Warning: " + Text(message));
    public static void LogError(object message) => EngineHost.Output("Error: " + Text(message));

    /// <summary>
    /// Nothing is drawn, whereas Unity draws the ray as a line in the editor's Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

/// <summary>Editor-only drawing: does nothing here.</summary>
public static class Gizmos
{
    public static Color color = Color.white;
    public static void DrawSphere(Vector3 center, float radius) { }
}
