using UnityEngine;

/// <summary>
/// Turns the menu's preview tank about y with a horizontal drag while rotation is allowed; a drag
/// across the whole screen turns it once round.
/// </summary>
public class TankRotater : MonoBehaviour
{
    public bool AllowToRotate;
    float LastX;

    void Update()
    {
        if (AllowToRotate && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            transform.Rotate(0, (LastX - Input.mousePosition.x) * 360f / Screen.width, 0);
        }
        LastX = Input.mousePosition.x;
    }
}
