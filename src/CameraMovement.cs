/*
 * Moves the camera in the x–z plane so the point it is aimed at drifts toward the player tank,
 * kept inside per-level bounds chosen in Start. The first instance to start registers itself as
 * the shared instance.
 */
using UnityEngine;

public partial class CameraMovement : MonoBehaviour
{
    public static CameraMovement instance;
    public GameObject PlayerTank;
    public bool AllowtoMove = true;
    public float minx, maxx, minz, maxz;
    public GameObject Cube;
    public Vector3 TravelDistance, MovementDistance;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
            instance = this;
        TravelDistance = Vector3.zero;
        MovementDistance = Vector3.zero;
        // Bounds depend on the level band in Global. Levels above 29, or negative, use the widest
        // box.
        if (Global.Instance.currentlevel >= 0 && Global.Instance.currentlevel <= 9)
        {
            minx = 0.0f; maxx = 60.0f; minz = -60.0f; maxz = -10.0F;
        }
        else if (Global.Instance.currentlevel >= 10 && Global.Instance.currentlevel <= 14)
        {
            minx = -30.0f; maxx = 85.0f; minz = -85.0f; maxz = 5.0F;
        }
        else if (Global.Instance.currentlevel >= 15 && Global.Instance.currentlevel <= 19)
        {
            minx = -22.0f; maxx = 90.0f; minz = -110.0f; maxz = 45.0F;
        }
        else if (Global.Instance.currentlevel >= 20 && Global.Instance.currentlevel <= 29)
        {
            minx = -35.0f; maxx = 90.0f; minz = -110.0f; maxz = 50.0F;
        }
        else
        {
            minx = -40.0f; maxx = 90.0f; minz = -135.0f; maxz = 85.0F;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerData.game == PlayerData.GameState.GameStart && AllowtoMove)
        {
            RaycastHit hit;
            // The ray finds the ground point the camera is aimed at. If it misses, the previous
            // frame's offset is reused.
            if (Physics.Raycast(transform.position, transform.forward, out hit, 1000))
            {
                MovementDistance = PlayerTank.transform.position - hit.point;
            }
            // Example: camera at x 10 aimed at x 10, tank at x 15 gives a target x of 15, then
            // clamped into minx..maxx.
            TravelDistance = new Vector3(Mathf.Clamp(transform.position.x + MovementDistance.x, minx, maxx), TravelDistance.y, Mathf.Clamp(transform.position.z + MovementDistance.z, minz, maxz));
            // A Lerp factor of deltaTime*2 closes about 3% of the gap per frame at 60 fps, so the
            // camera eases toward the target. Its height is kept.
            transform.position = Vector3.Lerp(transform.position, new Vector3(TravelDistance.x, transform.position.y, TravelDistance.z), Time.deltaTime * 2);
        }
    }
}
