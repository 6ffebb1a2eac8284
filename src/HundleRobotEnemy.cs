using UnityEngine;

/// <summary>
/// A canon tower or turret. It takes damage like an enemy tank and, when destroyed, leaves the
/// level's enemies and counts down the enemies left.
/// </summary>
public class HundleRobotEnemy : MonoBehaviour
{
    public float Helth;
    public float Damage;
    // Cleared by the robot's shell when it is gone.
    public bool AllowToFire;

    public void SetDamage(float damage)
    {
        // Damage is ignored once the game is complete.
        if (!TextFileReader.instance.GameComplete)
        {
            Helth -= damage;
            if (Helth <= 0)
            {
                TextFileReader.instance.AllEnemies.Remove(gameObject);
                TextFileReader.instance.TotalEnemy -= 1;
                TextFileReader.instance.UpdateNumberOfEnemy();
                if (TextFileReader.instance.TotalEnemy == 0 && !TextFileReader.instance.GameOverPannel.activeSelf)
                {
                    TextFileReader.instance.NextLevel();
                }
                Destroy(gameObject);
            }
        }
    }
}
