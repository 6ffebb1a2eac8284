using UnityEngine;

/// <summary>
/// Holds whether the menu's preview tank may be turned by dragging; the drag control itself is not
/// part of these scripts.
/// </summary>
public class TankRotater : MonoBehaviour
{
    public bool AllowToRotate;
}
