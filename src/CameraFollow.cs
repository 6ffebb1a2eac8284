using UnityEngine;

/// <summary>
/// This holds the player's tank, but its update methods are empty, so it moves nothing.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public GameObject PlayerTank;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void LateUpdate()
    {
    }
}
