// Stand-in for Unity's UnityEngine renderers and assets (not the real engine): Renderer with
// OnBecameVisible/OnBecameInvisible against the main camera's view, SpriteRenderer, TextMesh,
// GUITexture, Animator (plays nothing), Sprite, Texture2D, TextAsset and Resources.Load of placeholder assets. Nothing is drawn.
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
                if (!g.activeInHierarchy) continue;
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

    /// <summary>The sprite's bounds (or a unit square) under the transform.</summary>
    public override Bounds bounds => sprite != null
        ? EngineHost.WorldBounds(transform, sprite.bounds.center, sprite.bounds.size)
        : base.bounds;
}


/// <summary>3D text; shown by a MeshRenderer on the same object in Unity.</summary>
public class TextMesh : Component
{
    public string text = "";
    public Color color = Color.white;
}

/// <summary>Legacy screen-space texture (as ScreenFader uses it).</summary>
public class GUITexture : Behaviour
{
    public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public Rect pixelInset;
}

/// <summary>Plays nothing.</summary>
public class Animator : Behaviour { }

public class Texture2D : Object
{
    /// <summary>Placeholder texture with a name (not Unity API).</summary>
    public Texture2D(string name) { this.name = name; }
}

public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    /// <summary>Local bounds in world units, around the pivot.</summary>
    public Bounds bounds { get; private set; }

    Sprite() { }

    /// <summary>
    /// Placeholder sprite (not Unity API): centred, 1x1 world units, with a texture of the same name.
    /// </summary>
    public static Sprite Create(string name) =>
        new Sprite { name = name, texture = new Texture2D(name), bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)) };
}

/// <summary>A text file in Unity; only a field type here.</summary>
public class TextAsset : Object { }

/// <summary>
/// Loads placeholder assets from the Resources folder beside the program: a file named like the
/// path's last part (any extension) gives a Sprite or AudioClip of that name.
/// </summary>
public static class Resources
{
    static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
    static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

    internal static void ResetState() => cache.Clear();

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (string.IsNullOrEmpty(path)) return null;
        var key = (path, systemTypeInstance);
        if (cache.TryGetValue(key, out Object found) && !Object.IsNull(found)) return found;
        string file = FindFile(path);
        Object asset = file == null ? null : Create(systemTypeInstance, Path.GetFileName(path));
        if (asset != null) cache[key] = asset;
        return asset;
    }


    static string FindFile(string path)
    {
        string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
        string name = Path.GetFileName(path);
        if (!Directory.Exists(dir)) return null;
        var files = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
    }

    static Object Create(Type type, string name)
    {
        if (type == typeof(Sprite)) return Sprite.Create(name);
        if (type == typeof(AudioClip)) return new AudioClip(name, AudioClip.DefaultLength);
        return null;
    }
}
