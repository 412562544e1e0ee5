using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays blank markers along the spline as children of this object, to show the path of a drag.
/// </summary>
public class SplineDecorator : MonoBehaviour
{
    public BezierSpline spline;
    public int frequency;
    public int SkipFromFirst;
    public int SkipFromLast;

    List<GameObject> markers = new List<GameObject>();

    /// <summary>
    /// Replaces the markers: frequency places evenly from t 0 to 1, the first SkipFromFirst and the
    /// last SkipFromLast left empty, each marker turned by rotation degrees round z.
    /// </summary>
    public void Repaint(float rotation)
    {
        foreach (GameObject old in markers)
            Destroy(old);
        markers.Clear();

        float step = frequency > 1 ? 1f / (frequency - 1) : 0f;
        for (int i = SkipFromFirst; i < frequency - SkipFromLast; i++)
        {
            GameObject marker = new GameObject("Marker");
            marker.transform.SetParent(transform, false);
            marker.transform.localPosition = spline.GetPoint(i * step);
            marker.transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
            marker.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/QuickEvent/Dot");
            markers.Add(marker);
        }
    }
}
