using UnityEngine;

/// <summary>
/// Lets the player scroll the map camera by dragging; the menu and the level turn it on and off
/// with enabled. The ground point under the pointer at the press stays under it.
/// </summary>
public class ScrollMap : MonoBehaviour
{
    Vector3 DragPoint;

    void Update()
    {
        Vector3 Point = GroundPoint();
        if (Input.GetMouseButtonDown(0) || !Input.GetMouseButton(0))
        {
            DragPoint = Point;
        }
        transform.position += new Vector3(DragPoint.x - Point.x, 0, DragPoint.z - Point.z);
    }

    // Where the pointer's ray meets the ground plane y = 0.
    Vector3 GroundPoint()
    {
        Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        return ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
    }
}
