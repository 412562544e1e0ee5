// Stand-in for Unity's UnityEngine physics (not the real engine): ray casts against 3D box
// colliders, 2D colliders (box, circle, edge) in the world XY plane with
// OnTriggerEnter2D/Exit2D on overlap, and the OnMouseDown/Drag/Up messages. No simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct RaycastHit
{
    internal Collider m_Collider;
    public float distance;
    public Collider collider => m_Collider;
    public Transform transform => m_Collider != null ? m_Collider.transform : null;
}

public abstract class Collider : Component
{
    internal abstract bool Cast(Ray ray, out float distance);

    public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default(RaycastHit);
        if (!Cast(ray, out float d) || d > maxDistance) return false;
        hitInfo = new RaycastHit { m_Collider = this, distance = d };
        return true;
    }
    internal bool Live => !destroyed && go.activeInHierarchy;
}

/// <summary>An oriented box: size in the object's local space around its origin, scaled by its transform.</summary>
public class BoxCollider : Collider
{
    /// <summary>
    /// The box has only a size and no centre offset. Unity's BoxCollider also has a center property
    /// that shifts the box from the object's origin.
    /// </summary>
    public Vector3 size = Vector3.one;

    internal override bool Cast(Ray ray, out float distance)
    {
        distance = 0f;
        Transform t = transform;
        Vector3 o = t.InverseTransformPoint(ray.origin);
        Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - t.InverseTransformPoint(ray.origin);
        float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
        int axis = -1;
        for (int i = 0; i < 3; i++)
        {
            float h = Math.Abs(size[i]) * 0.5f;
            if (Math.Abs(d[i]) < 1e-9f)
            {
                if (o[i] < -h || o[i] > h) return false;
                continue;
            }
            float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
            if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
            if (t1 > tmin) { tmin = t1; axis = i; }
            if (t2 < tmax) tmax = t2;
            if (tmin > tmax) return false;
        }
        if (tmin < 0f || axis < 0) return false;   // starts inside: no hit, as in Unity
        distance = tmin;
        return true;
    }
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Nearest(new Ray(origin, direction), out hitInfo);
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Nearest(ray, out hitInfo);

    internal static IEnumerable<Collider> Colliders() =>
        EngineHost.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live);

    // The nearest hit among live 3D colliders.
    static bool Nearest(Ray ray, out RaycastHit hit)
    {
        hit = default(RaycastHit);
        bool found = false;
        if (ray.direction.sqrMagnitude < 1e-12f) return false;
        foreach (Collider c in Colliders())
            if (c.Raycast(ray, out RaycastHit h, Mathf.Infinity) && (!found || h.distance < hit.distance))
            {
                hit = h;
                found = true;
            }
        return found;
    }

    // ------------------------------------------------------------ mouse messages

    static GameObject mouseTarget;

    internal static void ResetState() => mouseTarget = null;

    // Each frame: OnMouseDown to what the left button went down over, OnMouseDrag while held,
    // OnMouseUp on release.
    internal static void UpdateMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseTarget = PickUnderMouse();
            if (mouseTarget != null) EngineHost.SendToObject(mouseTarget, "OnMouseDown", null, true);
        }
        else if (Input.GetMouseButton(0) && mouseTarget != null)
            EngineHost.SendToObject(mouseTarget, "OnMouseDrag", null, true);
        if (Input.GetMouseButtonUp(0))
        {
            if (mouseTarget != null && mouseTarget.activeInHierarchy) EngineHost.SendToObject(mouseTarget, "OnMouseUp", null, true);
            mouseTarget = null;
        }
    }

    static bool HasMouseHandler(GameObject g) => g.components.OfType<MonoBehaviour>().Any(m =>
        EngineHost.FindMethod(m.GetType(), "OnMouseDown", null) != null || EngineHost.FindMethod(m.GetType(), "OnMouseDrag", null) != null ||
        EngineHost.FindMethod(m.GetType(), "OnMouseUp", null) != null);

    /// <summary>
    /// The nearest collider under the mouse, through each active camera from the highest depth:
    /// 3D colliders by ray cast, 2D ones where the ray meets the plane z = the collider's z.
    /// On a tie the object with a mouse handler wins.
    /// </summary>
    internal static GameObject PickUnderMouse()
    {
        foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            GameObject best = null;
            float bestDist = float.PositiveInfinity;
            bool bestHandler = false;
            void Offer(GameObject g, float d)
            {
                bool handler = HasMouseHandler(g);
                if (d < bestDist - 1e-4f || (Math.Abs(d - bestDist) <= 1e-4f && handler && !bestHandler))
                {
                    best = g; bestDist = Math.Min(d, bestDist); bestHandler = handler;
                }
            }
            foreach (Collider c in Colliders())
                if (c.Raycast(ray, out RaycastHit h, cam.farClipPlane))
                    Offer(c.gameObject, h.distance);
            foreach (Collider2D c in Physics2D.Colliders())
            {
                if (Math.Abs(ray.direction.z) < 1e-9f) continue;
                float d = (c.transform.position.z - ray.origin.z) / ray.direction.z;
                if (d < 0f) continue;
                if (c.OverlapPoint(ray.GetPoint(d))) Offer(c.gameObject, d);
            }
            if (best != null) return best;
        }
        return null;
    }
}

// ---------------------------------------------------------------- 2D

public abstract class Collider2D : Behaviour
{
    /// <summary>The shape in world XY: a filled polygon (closed) or a polyline/point, widened by radius.</summary>
    internal abstract Shape2D Shape();

    public bool OverlapPoint(Vector2 point)
    {
        Shape2D s = Shape();
        return Shape2D.Distance(s, new Shape2D(new[] { point }, false, 0f)) <= s.radius;
    }

    internal Vector2 World(Vector2 local)
    {
        Vector3 p = transform.TransformPoint(new Vector3(local.x, local.y, 0f));
        return new Vector2(p.x, p.y);
    }
    internal float ScaleFactor { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    internal bool Live => !destroyed && enabledState;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Shape2D Shape()
    {
        float hx = size.x / 2f, hy = size.y / 2f;
        return new Shape2D(new[] { World(new Vector2(-hx, -hy)), World(new Vector2(hx, -hy)), World(new Vector2(hx, hy)), World(new Vector2(-hx, hy)) },
            true, 0f);
    }
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    internal override Shape2D Shape() => new Shape2D(new[] { World(Vector2.zero) }, false, radius * ScaleFactor);
}

public class EdgeCollider2D : Collider2D
{
    Vector2[] _points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
    public float edgeRadius;
    /// <summary>
    /// The points are write-only here. Unity's points property can also be read and returns a copy.
    /// </summary>
    public Vector2[] points { set { _points = value != null && value.Length >= 2 ? (Vector2[])value.Clone() : _points; } }
    internal override Shape2D Shape() => new Shape2D(_points.Select(World).ToArray(), false, edgeRadius * ScaleFactor);
}

internal sealed class Shape2D
{
    public readonly Vector2[] points;
    public readonly bool closed;
    public readonly float radius;
    public Shape2D(Vector2[] points, bool closed, float radius) { this.points = points; this.closed = closed; this.radius = radius; }

    IEnumerable<(Vector2, Vector2)> Segments()
    {
        if (points.Length == 1) { yield return (points[0], points[0]); yield break; }
        for (int i = 0; i + 1 < points.Length; i++) yield return (points[i], points[i + 1]);
        if (closed && points.Length > 2) yield return (points[points.Length - 1], points[0]);
    }

    bool Contains(Vector2 p)
    {
        if (!closed) return false;
        bool inside = false;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
        {
            Vector2 a = points[i], b = points[j];
            if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
        }
        return inside;
    }

    public static bool Overlap(Shape2D a, Shape2D b) => Distance(a, b) <= a.radius + b.radius;

    /// <summary>Distance between the two point sets (0 when they touch or one holds the other).</summary>
    public static float Distance(Shape2D a, Shape2D b)
    {
        if (a.points.Any(b.Contains) || b.points.Any(a.Contains)) return 0f;
        float best = float.PositiveInfinity;
        foreach (var (p, q) in a.Segments())
            foreach (var (r, s) in b.Segments())
            {
                best = Math.Min(best, SegmentDistance(p, q, r, s));
                if (best <= 0f) return 0f;
            }
        return best;
    }

    static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

    static float SegmentDistance(Vector2 p, Vector2 q, Vector2 r, Vector2 s)
    {
        Vector2 d1 = q - p, d2 = s - r;
        float den = Cross(d1, d2);
        if (Math.Abs(den) > 1e-12f)
        {
            float t = Cross(r - p, d2) / den, u = Cross(r - p, d1) / den;
            if (t >= 0f && t <= 1f && u >= 0f && u <= 1f) return 0f;
        }
        return Math.Min(Math.Min(PointSegment(p, r, s), PointSegment(q, r, s)), Math.Min(PointSegment(r, p, q), PointSegment(s, p, q)));
    }

    static float PointSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        Vector2 ab = b - a;
        float len = ab.sqrMagnitude;
        float t = len < 1e-12f ? 0f : Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
        return (p - (a + ab * t)).magnitude;
    }
}

public static class Physics2D
{
    static Dictionary<(int, int), (Collider2D a, Collider2D b)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

    internal static void ResetState() => touching.Clear();

    internal static List<Collider2D> Colliders() =>
        EngineHost.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

    // Each frame: pairs of live 2D colliders on different objects that began to overlap get
    // OnTriggerEnter2D, those that stopped (or whose collider went away) OnTriggerExit2D; each
    // object receives the other's collider.
    internal static void UpdateTriggers()
    {
        List<Collider2D> cols = Colliders();
        var shapes = cols.Select(c => c.Shape()).ToArray();
        var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider2D a = cols[i], b = cols[j];
                if (a.gameObject == b.gameObject || (a is EdgeCollider2D && b is EdgeCollider2D)) continue;
                // Every overlapping pair counts here, with no Rigidbody2D and no isTrigger check,
                // and no OnTriggerStay2D is sent. Unity sends trigger messages only when at least
                // one collider is a trigger and a Rigidbody2D is involved, and it sends
                // OnTriggerStay2D while they keep overlapping.
                if (Shape2D.Overlap(shapes[i], shapes[j])) now[(a.id, b.id)] = (a, b);
            }
        var before = touching;
        touching = now;
        foreach (var pair in before)
            if (!now.ContainsKey(pair.Key)) Message(pair.Value.a, pair.Value.b, "OnTriggerExit2D");
        foreach (var pair in now)
            if (!before.ContainsKey(pair.Key)) Message(pair.Value.Item1, pair.Value.Item2, "OnTriggerEnter2D");
    }

    static void Message(Collider2D a, Collider2D b, string message)
    {
        if (!a.destroyed && a.gameObject.activeInHierarchy) EngineHost.SendToObject(a.gameObject, message, b, false);
        if (!b.destroyed && b.gameObject.activeInHierarchy) EngineHost.SendToObject(b.gameObject, message, a, false);
    }
}
