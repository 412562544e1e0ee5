/// <summary>
/// Camera limits of one seat position: yaw MinX..MaxX, tilt limits MinY and MaxY, and the drag
/// time that moves on to the next position.
/// </summary>
[System.Serializable]
public class CarParameter
{
    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public float DragTime;
}
