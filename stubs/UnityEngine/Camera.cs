// Stand-in for Unity's UnityEngine.Camera and GeometryUtility (not the real engine): perspective
// projection onto the fixed 1280x720 screen; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Only perspective projection exists here; Unity's Camera also has an orthographic mode and a
/// viewport rect, and this stub models neither.
/// </summary>
public class Camera : Behaviour
{
    /// <summary>Vertical field of view in degrees.</summary>
    public float fieldOfView = 60f;
    public float nearClipPlane = 0.3f;
    public float farClipPlane = 1000f;
    public float depth;

    /// <summary>
    /// This is read-only here and always the screen's width over height (1280/720, about 1.78),
    /// whereas Unity's Camera.aspect can also be set.
    /// </summary>
    public float aspect { get { return pixelWidth / (float)pixelHeight; } }
    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;

    /// <summary>The first active, enabled camera tagged MainCamera.</summary>
    public static Camera main
    {
        get
        {
            foreach (GameObject g in EngineHost.objects)
                if (g.CompareTag("MainCamera") && !g.destroyed)
                    foreach (Component c in g.components)
                        if (c is Camera cam && cam.enabledState) return cam;
            return null;
        }
    }
    public static Camera[] allCameras =>
        EngineHost.objects.SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabledState && !c.destroyed).ToArray();

    float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

    Vector3 ToCamera(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
    Vector3 FromCamera(Vector3 local) => transform.position + transform.rotation * local;

    public Vector3 WorldToViewportPoint(Vector3 position)
    {
        Vector3 c = ToCamera(position);
        float z = Math.Abs(c.z) < 1e-7f ? 1e-7f : c.z;
        float h = 2f * z * TanHalf;
        return new Vector3(0.5f + c.x / (h * aspect), 0.5f + c.y / h, c.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position)
    {
        float z = position.z;
        float h = 2f * z * TanHalf;
        return FromCamera(new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, z));
    }

    public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
    public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

    public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
    /// <summary>z of the screen point is the distance in front of the camera.</summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

    public Ray ViewportPointToRay(Vector3 position)
    {
        Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
        Vector3 dir = origin - transform.position;
        return new Ray(origin, dir);
    }
    public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
}

public static class GeometryUtility
{
    /// <summary>Left, right, bottom, top, near, far; normals point into the view.</summary>
    public static Plane[] CalculateFrustumPlanes(Camera camera)
    {
        float n = camera.nearClipPlane, f = camera.farClipPlane;
        Vector3 P(float x, float y, float z) => camera.ViewportToWorldPoint(new Vector3(x, y, z));
        Vector3 n00 = P(0, 0, n), n10 = P(1, 0, n), n01 = P(0, 1, n), n11 = P(1, 1, n);
        Vector3 f00 = P(0, 0, f), f10 = P(1, 0, f), f01 = P(0, 1, f);
        Vector3 inside = P(0.5f, 0.5f, (n + f) * 0.5f);
        Plane Make(Vector3 a, Vector3 b, Vector3 c)
        {
            var p = new Plane(a, b, c);
            if (p.GetDistanceToPoint(inside) < 0) p.Flip();
            return p;
        }
        return new[]
        {
            Make(n00, n01, f00), Make(n10, n11, f10), Make(n00, n10, f00),
            Make(n01, n11, f01), Make(n00, n10, n01), Make(f00, f10, f01)
        };
    }

    public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
    {
        foreach (Plane p in planes)
        {
            Vector3 e = bounds.extents, c = bounds.center;
            Vector3 v = new Vector3(c.x + (p.normal.x >= 0 ? e.x : -e.x), c.y + (p.normal.y >= 0 ? e.y : -e.y), c.z + (p.normal.z >= 0 ? e.z : -e.z));
            if (p.GetDistanceToPoint(v) < 0) return false;
        }
        return true;
    }
}
