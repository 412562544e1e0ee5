/// <summary>
/// Where the player looks, as PlayerCameraLookDetection sets it from the camera's yaw and pitch.
/// </summary>
public enum CameraLookPosition
{
    FRONT,
    FRONT_UP,
    FRONT_DOWN,
    FRONT_LEFT,
    FRONT_RIGHT,
    FRONT_DOWN_LEFT,
    FRONT_DOWN_RIGHT,
    BACK,
    BACK_LEFT,
    BACK_RIGHT,
    BACK_LEFT_DOWN,
    BACK_RIGHT_DOWN
}
