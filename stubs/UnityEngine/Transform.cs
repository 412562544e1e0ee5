// Stand-in for Unity's UnityEngine.Transform (not the real engine): a full position, rotation and
// scale hierarchy; world values are computed through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentInternal;
    internal readonly List<Transform> children = new List<Transform>();
    Vector3 _localPosition = Vector3.zero;
    Quaternion _localRotation = Quaternion.identity;
    Vector3 _localScale = Vector3.one;

    protected internal Transform() { }

    public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
    public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.normalized; } }
    public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

    public Transform parent { get { return parentInternal; } set { SetParent(value, true); } }
    public Transform root { get { Transform t = this; while (t.parentInternal != null) t = t.parentInternal; return t; } }

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        if (IsNull(newParent)) newParent = null;
        if (newParent == parentInternal) return;
        for (Transform t = newParent; t != null; t = t.parentInternal)
            if (t == this) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }

        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        bool wasActive = go.activeInHierarchy;
        parentInternal?.children.Remove(this);
        parentInternal = newParent;
        newParent?.children.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
            localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }
        EngineHost.ActiveMaybeChanged(go, wasActive);
    }

    static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? 0f : a / b;

    public Vector3 position
    {
        get { return parentInternal == null ? _localPosition : parentInternal.TransformPoint(_localPosition); }
        set { localPosition = parentInternal == null ? value : parentInternal.InverseTransformPoint(value); }
    }
    public Quaternion rotation
    {
        get { return parentInternal == null ? _localRotation : parentInternal.rotation * _localRotation; }
        set { localRotation = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
    }
    /// <summary>
    /// eulerAngles can only be read in this stub, while Unity's Transform.eulerAngles can also be
    /// set.
    /// </summary>
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
    public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
    public Vector3 lossyScale => parentInternal == null ? _localScale : Vector3.Scale(parentInternal.lossyScale, _localScale);

    /// <summary>
    /// forward can only be read here; in Unity setting it turns the transform to face that
    /// direction.
    /// </summary>
    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
        return parentInternal == null ? v : parentInternal.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 q = parentInternal == null ? p : parentInternal.InverseTransformPoint(p);
        Vector3 v = Quaternion.Inverse(_localRotation) * (q - _localPosition);
        return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
    }

    public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }
}
