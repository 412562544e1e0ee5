// Stand-in for Unity's UnityEngine renderers and assets (not the real engine): Renderer with
// OnBecameVisible/OnBecameInvisible against the main camera's view, SpriteRenderer, MeshRenderer,
// TextMesh, GUITexture, Animator (records only), Sprite, Texture2D, TextAsset and Resources.Load of placeholder assets. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static partial class EngineHost
{
    /// <summary>World axis-aligned bounds of a local box (center, size) under a transform.</summary>
    internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
    {
        Vector3 h = size * 0.5f;
        Vector3 first = t.TransformPoint(center - h);
        var b = new Bounds(first, Vector3.zero);
        for (int i = 1; i < 8; i++)
            b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
        return b;
    }
}

public class Renderer : Component
{
    bool _enabled = true;
    internal bool visible;
    static HashSet<Renderer> visibleSet = new HashSet<Renderer>();

    public bool enabled { get { return _enabled; } set { _enabled = value; } }
    /// <summary>Whether the main camera saw it at the end of the last frame.</summary>
    public bool isVisible => visible;

    /// <summary>A unit square (in the object's XY plane) unless the renderer knows better.</summary>
    public virtual Bounds bounds => EngineHost.WorldBounds(transform, Vector3.zero, new Vector3(1f, 1f, 0f));

    internal static void ResetState() => visibleSet.Clear();

    // Each frame: renderers that entered the main camera's view get OnBecameVisible, those that
    // left it (or were disabled or deactivated) OnBecameInvisible.
    internal static void UpdateVisibility()
    {
        Camera cam = Camera.main;
        Plane[] planes = cam != null ? GeometryUtility.CalculateFrustumPlanes(cam) : null;
        var now = new HashSet<Renderer>();
        var entered = new List<Renderer>();
        if (planes != null)
            foreach (GameObject g in EngineHost.objects.ToArray())
            {
                if (!g.activeInHierarchy || !cam.Sees(g)) continue;
                foreach (Component c in g.components)
                    if (c is Renderer r && r._enabled && !r.destroyed && GeometryUtility.TestPlanesAABB(planes, r.bounds))
                    {
                        now.Add(r);
                        if (!r.visible) entered.Add(r);
                    }
            }
        var left = visibleSet.Where(r => !now.Contains(r)).ToList();
        visibleSet = now;
        foreach (Renderer r in left)
        {
            r.visible = false;
            if (!r.destroyed) EngineHost.SendToObject(r.gameObject, "OnBecameInvisible", null, false);
        }
        foreach (Renderer r in entered)
        {
            r.visible = true;
            if (!r.destroyed && r.gameObject.activeInHierarchy) EngineHost.SendToObject(r.gameObject, "OnBecameVisible", null, false);
        }
    }
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
    public bool flipX;

    /// <summary>The sprite's bounds (or a unit square) under the transform.</summary>
    public override Bounds bounds => sprite != null
        ? EngineHost.WorldBounds(transform, sprite.bounds.center, sprite.bounds.size)
        : base.bounds;
}

public class MeshRenderer : Renderer { }


/// <summary>3D text; shown by a MeshRenderer on the same object in Unity.</summary>
public class TextMesh : Component
{
    public string text = "";
    public Color color = Color.white;
    public int fontSize;
}

public class GUIElement : Behaviour { }

/// <summary>Legacy screen-space texture (as ScreenFader uses it).</summary>
public class GUITexture : GUIElement
{
    public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public Texture texture;
    public Rect pixelInset;
}

/// <summary>Records parameters, triggers and played states; plays nothing.</summary>
public class Animator : Behaviour
{
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    public readonly List<string> Triggers = new List<string>();
    public string CurrentState { get; private set; }
    public float speed = 1f;

    public void SetTrigger(string name) { parameters[name] = true; Triggers.Add(name); }
    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    public void Play(string stateName) => CurrentState = stateName;
    public void Play(string stateName, int layer) => CurrentState = stateName;
}

public class Texture : Object
{
    public virtual int width { get; set; } = 100;
    public virtual int height { get; set; } = 100;
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    /// <summary>Placeholder texture of 100x100 pixels with a name (not Unity API).</summary>
    public Texture2D(string name) { this.name = name; }
}

public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Vector2 pivot { get; private set; }
    public float pixelsPerUnit { get; private set; } = 100f;
    /// <summary>Local bounds in world units, around the pivot.</summary>
    public Bounds bounds { get; private set; }

    Sprite() { }

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
    {
        float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
        return new Sprite
        {
            name = texture != null ? texture.name : "",
            texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit,
            bounds = new Bounds(new Vector3((0.5f - pivot.x / rect.width) * w, (0.5f - pivot.y / rect.height) * h, 0f), new Vector3(w, h, 0f))
        };
    }

    /// <summary>
    /// Placeholder sprite (not Unity API): centred, width x height world units (default 1x1),
    /// with a texture of the same name.
    /// </summary>
    public static Sprite Create(string name, float width = 1f, float height = 1f)
    {
        var tex = new Texture2D(Mathf.RoundToInt(width * 100f), Mathf.RoundToInt(height * 100f)) { name = name };
        Sprite s = Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(tex.width / 2f, tex.height / 2f), 100f);
        s.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f));
        s.name = name;
        return s;
    }
}

public class TextAsset : Object
{
    readonly string content;
    public TextAsset() : this("") { }
    public TextAsset(string text) { content = text ?? ""; }
    public string text => content;
    public override string ToString() => content;
}

/// <summary>
/// Loads placeholder assets from the Resources folder beside the program: a file named like the
/// path's last part (any extension) gives a Sprite, Texture2D, AudioClip or TextAsset of that name.
/// </summary>
public static class Resources
{
    static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
    static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

    internal static void ResetState() => cache.Clear();

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path) => Load(path, typeof(Object));
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (string.IsNullOrEmpty(path)) return null;
        var key = (path, systemTypeInstance);
        if (cache.TryGetValue(key, out Object found) && !Object.IsNull(found)) return found;
        string file = FindFile(path);
        Object asset = file == null ? null : Create(systemTypeInstance, Path.GetFileName(path), file);
        if (asset != null) cache[key] = asset;
        return asset;
    }


    static string FindFile(string path)
    {
        string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
        string name = Path.GetFileName(path);
        if (!Directory.Exists(dir)) return null;
        var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
            ?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
    }

    static Object Create(Type type, string name, string file)
    {
        string ext = Path.GetExtension(file).ToLowerInvariant();
        if (type == typeof(Object))
            type = ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".psd" || ext == ".tga" ? typeof(Texture2D)
                : ext == ".wav" || ext == ".mp3" || ext == ".ogg" || ext == ".aif" || ext == ".aiff" ? typeof(AudioClip)
                : typeof(TextAsset);
        if (type == typeof(Sprite)) return Sprite.Create(name);
        if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(name);
        if (type == typeof(AudioClip)) return new AudioClip(name, AudioClip.WavLength(file) ?? AudioClip.DefaultLength);
        if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) { name = name };
        return null;
    }
}
