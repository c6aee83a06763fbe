/// <summary>
/// The axes that MouseLock turns: yaw and pitch, yaw only, or pitch only.
/// </summary>
public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}
