using UnityEngine;

public class CameraMovementHandle : MonoBehaviour
{
    public float X, Y, Z;
    public Camera MainCamera;
    public Transform Check_Rotation;
    // Start is called before the first frame update
    void Start()
    {
        Z = 0.0F;
    }

    // Update is called once per frame
    void Update()
    {
        // Acceleration is in g, so a full tilt gives ±10 degrees.
        X = -Input.acceleration.y * 10.0F;
        Y = Input.acceleration.x * 10.0F;
        // Pitch stays between 12 and 20 degrees. Yaw is not clamped.
        X = Mathf.Clamp(X, 0.0f, 8.0f);
        MainCamera.transform.rotation = Quaternion.Slerp(MainCamera.transform.rotation, Quaternion.Euler(new Vector3(12.0F + X, Y, Z)), Time.deltaTime * 5);
    }
}
