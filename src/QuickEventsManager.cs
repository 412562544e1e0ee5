using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the gesture mini-games on the plane Distance in front of the camera tagged
/// QuickEventCamera, which looks along +z since the 2D colliders lie in the XY plane. Each gesture
/// is one object holding its markers, path and colliders, so destroying the controller's object
/// removes all of it.
/// </summary>
public static class QuickEventsManager
{
    const float Distance = 10f;
    // FullCircleController puts its marker at this height above the ring's centre.
    const float Radius = 1.437356f;
    const float MarkerRadius = 0.3f;
    // Half the width of the path the marker must stay on, beyond the marker's own radius.
    const float PathRadius = 0.5f;
    const string SPRITE_PATH = "Sprites/QuickEvent/";

    /// <summary>
    /// A straight line from start to end, in units from the centre of the quick event view.
    /// </summary>
    public static QuickEventController CreateLine(Vector2 start, Vector2 end, int count, int skipFirst, int skipLast)
    {
        // Create places everything in world coordinates, so the line's object stays at the origin.
        DragDropController line = new GameObject("LineEvent").AddComponent<DragDropController>();
        line.StartGameObject = Marker("Start", line.transform, Vector3.zero);
        line.StartGameObject.AddComponent<DraggedObject>().DragDropController = line;
        line.EndGameObject = Marker("End", line.transform, Vector3.zero);
        line.LineCollider = Path(line.transform);
        line._Decorator = Decorator(line.transform);
        line.Spline = line._Decorator.spline;

        Vector3 centre = Centre();
        line.Create(centre + new Vector3(start.x, start.y, 0f), centre + new Vector3(end.x, end.y, 0f), count, skipFirst, skipLast);
        return line;
    }

    /// <summary>
    /// The upper half of a circle round start, traced from its left end to its right end.
    /// </summary>
    public static QuickEventController CreateHalfCircle(Vector2 start)
    {
        HalfCircleController half = new GameObject("HalfCircleEvent").AddComponent<HalfCircleController>();
        half.transform.position = Centre() + new Vector3(start.x, start.y, 0f);
        half.StartGameObject = Marker("Start", half.transform, new Vector3(-Radius, 0f, 0f));
        half.StartGameObject.AddComponent<DraggedObject>().DragDropController = half;
        half.EndGameObject = Marker("End", half.transform, new Vector3(Radius, 0f, 0f));
        Path(half.transform).points = Arc(180f, 0f, 16);

        half._Decorator = Decorator(half.transform, new Vector3(-Radius, 0f, 0f), new Vector3(-Radius, Radius * 4f / 3f, 0f),
            new Vector3(Radius, Radius * 4f / 3f, 0f), new Vector3(Radius, 0f, 0f));
        Paint(half._Decorator, 9, 1, 1);
        return half;
    }

    /// <summary>
    /// A ring round start, traced clockwise from its top back to the top through CheckPoints every
    /// 45 degrees; the last CheckPoint, on the top again, waits inactive until the one before it.
    /// </summary>
    public static QuickEventController CreateFullCircle(Vector2 start)
    {
        FullCircleController full = new GameObject("FullCircleEvent").AddComponent<FullCircleController>();
        full.transform.position = Centre() + new Vector3(start.x, start.y, 0f);
        full.StartGameObject = Marker("Start", full.transform, new Vector3(0f, Radius, 0f));
        full.StartGameObject.AddComponent<FullCircleDraggedObject>().DragDropController = full;
        Path(full.transform).points = Arc(90f, -270f, 32);

        full.CheckPoints = new List<GameObject>();
        for (int i = 0; i <= 8; i++)
        {
            float angle = (90f - 45f * i) * Mathf.Deg2Rad;
            GameObject point = new GameObject("CheckPoint" + i);
            point.transform.SetParent(full.transform, false);
            point.transform.localPosition = new Vector3(Mathf.Cos(angle) * Radius, Mathf.Sin(angle) * Radius, 0f);
            point.AddComponent<CircleCollider2D>().radius = MarkerRadius;
            full.CheckPoints.Add(point);
        }
        full.CheckPoints[8].SetActive(false);

        // One cubic segment covers half a ring, so the right half carries the left as its child.
        float handle = Radius * 4f / 3f;
        full._Decorator = Decorator(full.transform, new Vector3(0f, Radius, 0f), new Vector3(handle, Radius, 0f),
            new Vector3(handle, -Radius, 0f), new Vector3(0f, -Radius, 0f));
        Paint(full._Decorator, 5, 1, 0);
        Paint(Decorator(full._Decorator.transform, new Vector3(0f, -Radius, 0f), new Vector3(-handle, -Radius, 0f),
            new Vector3(-handle, Radius, 0f), new Vector3(0f, Radius, 0f)), 5, 1, 1);
        return full;
    }

    static Vector3 Centre()
    {
        Transform camera = GameObject.FindGameObjectWithTag("QuickEventCamera").transform;
        return camera.position + camera.forward * Distance;
    }

    static GameObject Marker(string name, Transform parent, Vector3 localPosition)
    {
        GameObject marker = new GameObject(name);
        marker.transform.SetParent(parent, false);
        marker.transform.localPosition = localPosition;
        marker.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(SPRITE_PATH + name);
        marker.AddComponent<CircleCollider2D>().radius = MarkerRadius;
        return marker;
    }

    static EdgeCollider2D Path(Transform parent)
    {
        GameObject path = new GameObject("Path");
        path.tag = "QuickEventLine";
        path.transform.SetParent(parent, false);
        EdgeCollider2D collider = path.AddComponent<EdgeCollider2D>();
        collider.edgeRadius = PathRadius;
        return collider;
    }

    /// <summary>
    /// Points round the circle of Radius from one angle to another, in degrees.
    /// </summary>
    static Vector2[] Arc(float from, float to, int segments)
    {
        Vector2[] points = new Vector2[segments + 1];
        for (int i = 0; i <= segments; i++)
        {
            float angle = Mathf.Lerp(from, to, (float)i / segments) * Mathf.Deg2Rad;
            points[i] = new Vector2(Mathf.Cos(angle) * Radius, Mathf.Sin(angle) * Radius);
        }
        return points;
    }

    static SplineDecorator Decorator(Transform parent, params Vector3[] controlPoints)
    {
        GameObject path = new GameObject("Decorator");
        path.transform.SetParent(parent, false);
        SplineDecorator decorator = path.AddComponent<SplineDecorator>();
        decorator.spline = path.AddComponent<BezierSpline>();
        for (int i = 0; i < controlPoints.Length; i++)
            decorator.spline.SetControlPoint(i, controlPoints[i]);
        return decorator;
    }

    static void Paint(SplineDecorator decorator, int frequency, int skipFirst, int skipLast)
    {
        decorator.frequency = frequency;
        decorator.SkipFromFirst = skipFirst;
        decorator.SkipFromLast = skipLast;
        decorator.Repaint(0f);
    }
}
