/*
 * Breaks a tank model apart on start by turning two parts under its first child into physics
 * bodies and launching them upward toward opposite sides.
 */
using UnityEngine;

namespace Tanks
{
    public class AITank : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            transform.GetChild(0).GetChild(0).GetChild(0).gameObject.AddComponent<BoxCollider>();
            transform.GetChild(0).GetChild(0).GetChild(0).gameObject.AddComponent<Rigidbody>();
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.AddComponent<BoxCollider>();
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.AddComponent<Rigidbody>();
            // Forces are 200 times (x, 1, 0), with x drawn from [-1, -0.5] for the first part and
            // [0.5, 1] for the second; for example, x = -0.75 gives (-150, 200, 0).
            transform.GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Rigidbody>().AddForce(
                new Vector3(Random.Range(-1.0f, -0.5f), 1.0f, 0.0f) * 200.0f);
            transform.GetChild(0).GetChild(0).GetChild(1).gameObject.GetComponent<Rigidbody>().AddForce(
                new Vector3(Random.Range(0.5f, 1.0f), 1.0f, 0.0f) * 200.0f);
        }
    }
}
