using UnityEngine;

/// <summary>
/// One cubic Bezier segment of four control points, in this object's local space.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    Vector3[] points = new Vector3[4];

    public void SetControlPoint(int index, Vector3 point)
    {
        points[index] = point;
    }

    /// <summary>
    /// Local point at t, from the first control point at 0 to the last at 1.
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        float u = 1f - t;
        return points[0] * (u * u * u) + points[1] * (3f * u * u * t) + points[2] * (3f * u * t * t) + points[3] * (t * t * t);
    }
}
