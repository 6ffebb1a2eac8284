using UnityEngine;

/// <summary>
/// A canon tower or turret. Once the game has started it fires one shell at a time at the player in
/// clear sight. It takes damage like an enemy tank and, when destroyed, leaves the level's enemies
/// and counts down the enemies left.
/// </summary>
public class HundleRobotEnemy : MonoBehaviour
{
    public float Helth;
    public float Damage;
    // Set when a shell is fired; cleared by the robot's shell when it is gone.
    public bool AllowToFire;
    public GameObject RobotShell;
    public Transform BulletSpawnPoint;
    GameObject PlayerTank;

    void Update()
    {
        if (TextFileReader.instance.MapView.activeSelf || PlayerData.game != PlayerData.GameState.GameStart || AllowToFire)
        {
            return;
        }
        if (PlayerTank == null)
        {
            PlayerTank = GameObject.Find("CompleteTank");
        }
        // The enemy tanks' sight test: on a flat ray at a height of 0.05, exactly one hit is the
        // player alone.
        Vector3 dir = new Vector3(PlayerTank.transform.position.x, 0.05f, PlayerTank.transform.position.z)
                        - new Vector3(transform.position.x, 0.05f, transform.position.z);
        RaycastHit[] hits = Physics.RaycastAll(new Vector3(transform.position.x, 0.05f, transform.position.z),
                                new Vector3(dir.x, 0.05f, dir.z), dir.magnitude);
        if (hits.Length == 1)
        {
            transform.LookAt(new Vector3(PlayerTank.transform.position.x, transform.position.y, PlayerTank.transform.position.z));
            Tanks.BulletMovement Bullet = Tanks.BulletMovement.Fire(RobotShell, BulletSpawnPoint.position, BulletSpawnPoint.position - transform.position);
            Bullet.Damage = Damage;
            Bullet.HRE = this;
            AllowToFire = true;
        }
    }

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
