/*
 * Inspector data for a running ghost's path: a flip flag, PositionAwal, PositionAkhir and a
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class GhostRunPosition
{
    public bool IsFlip;
    public Vector3 PositionAwal;
    public Vector3 PositionAkhir;
    public float Rotation;
}
