using UnityEngine;
using Tanks.TankControllers;

/// <summary>
/// The enemy missile: it bursts on whatever it hits and damages the player's tank when that is
/// what it hit.
/// </summary>
public class Launcher : MonoBehaviour
{
    public float Damage;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            TankHealth.Instance.SetDamage(Damage);
        }
        Destroy(gameObject);
    }
}
