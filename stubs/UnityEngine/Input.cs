// Stand-in for Unity's UnityEngine input, time and application services (not the real engine):
// Input fed by EngineHost, KeyCode, Time, Screen (fixed 1280x720), Cursor, Application,
// PlayerPrefs (in memory), Debug (prints through EngineHost.Output), Gizmos (nothing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
    Comma = 44, Minus = 45, Period = 46, Slash = 47,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Delete = 127,
    Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
    KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
    KeypadEnter = 271, KeypadEquals = 272,
    UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
    Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
}

public static class Input
{
    internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
    internal static readonly List<(int button, bool down)> pendingButtons = new List<(int, bool)>();
    internal static Vector3? pendingMouse;
    internal static float pendingAxisX, pendingAxisY;

    static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
    static readonly bool[] held = new bool[7], pressed = new bool[7], released = new bool[7];
    static Vector3 mouse;
    static float axisX, axisY;

    // Applies what the host fed since the last frame.
    internal static void BeginFrame()
    {
        up = down;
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
        down.Clear(); up.Clear();
        Array.Clear(held, 0, held.Length); Array.Clear(pressed, 0, pressed.Length); Array.Clear(released, 0, released.Length);
        mouse = Vector3.zero;
    }

    static int MouseIndex(KeyCode k) => k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6 ? k - KeyCode.Mouse0 : -1;

    public static bool GetKeyDown(KeyCode key) { int m = MouseIndex(key); return m >= 0 ? pressed[m] : down.Contains(key); }
    public static bool GetKey(KeyCode key) { int m = MouseIndex(key); return m >= 0 ? held[m] : down.Contains(key); }
    public static bool GetKeyUp(KeyCode key) { int m = MouseIndex(key); return m >= 0 ? released[m] : up.Contains(key) && !down.Contains(key); }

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
            default: return 0f;
        }
    }
}

public static class Time
{
    public static float deltaTime => EngineHost.deltaTime;
    public static float time => (float)EngineHost.time;
    public static float unscaledDeltaTime => EngineHost.unscaledDeltaTime;
    public static float unscaledTime => (float)EngineHost.unscaledTime;
    public static float timeScale = 1f;
    public static int frameCount => EngineHost.frame;
}

public static class Screen
{
    public static int width => 1280;
    public static int height => 720;
}

public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
public enum CursorMode { Auto = 0, ForceSoftware = 1 }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState = CursorLockMode.None;
    internal static Texture2D texture;
    public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
    {
        Cursor.texture = texture;
    }
    internal static void ResetState() { visible = true; lockState = CursorLockMode.None; texture = null; }
}

public static class Application
{
    public static bool isPlaying => true;

    /// <summary>Sets EngineHost.QuitRequested and sends OnApplicationQuit.</summary>
    public static void Quit()
    {
        if (EngineHost.QuitRequested) return;
        EngineHost.QuitRequested = true;
        foreach (GameObject g in EngineHost.objects.ToArray()) EngineHost.SendToObject(g, "OnApplicationQuit", null, false);
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static void SetString(string key, string value) => values[key] = value;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static string GetString(string key) => GetString(key, "");
    public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key) => GetFloat(key, 0f);
    public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteKey(string key) => values.Remove(key);
    public static void DeleteAll() => values.Clear();
    public static void Save() { }
}

public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();

    public static void Log(object message) => EngineHost.Output(Text(message));
    public static void Log(object message, Object context) => Log(message);
    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    public static void LogWarning(object message) => EngineHost.Output("Warning: " + Text(message));
    public static void LogWarning(object message, Object context) => LogWarning(message);
    public static void LogError(object message) => EngineHost.Output("Error: " + Text(message));
    public static void LogError(object message, Object context) => LogError(message);
    public static void LogException(Exception exception) => EngineHost.ReportException(exception);

    public static void DrawRay(Vector3 start, Vector3 dir) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
    public static void DrawLine(Vector3 start, Vector3 end) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
}

/// <summary>Editor-only drawing: does nothing here.</summary>
public static class Gizmos
{
    public static Color color = Color.white;
    public static void DrawSphere(Vector3 center, float radius) { }
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawRay(Vector3 from, Vector3 direction) { }
}
