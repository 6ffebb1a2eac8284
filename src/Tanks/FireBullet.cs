using System.Collections.Generic;
using UnityEngine;

namespace Tanks
{
    /// <summary>
    /// The player's gun and bomb, pressed through the scene's fire and bomb buttons: its damage,
    /// whether it may fire, and the enemies in clear sight that a follow-fire tank aims at.
    /// </summary>
    public class FireBullet : MonoBehaviour
    {
        public static FireBullet instance;
        public List<GameObject> FollowFireEnemies = new List<GameObject>();
        public float Damage;
        public bool CheckToFireNextbullet = true;
        public GameObject PlayerShell;
        public GameObject Bomb;
        public Transform BulletSpawnPoint;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Fires one shell along the tank's facing, or at the first follow-fire target for the
        /// follow-fire tank; each shot counts against the level's ammo objective.
        /// </summary>
        public void ClickOnFireButton()
        {
            if (!CheckToFireNextbullet || PlayerData.game != PlayerData.GameState.GameStart)
            {
                return;
            }
            Vector3 Direction = BulletSpawnPoint.position - transform.position;
            if (Global.Instance.Player_Type == Global.PlayerType.FollowFire && FollowFireEnemies.Count > 0)
            {
                Vector3 Target = FollowFireEnemies[0].transform.position - BulletSpawnPoint.position;
                Direction = new Vector3(Target.x, 0, Target.z).normalized * Direction.magnitude;
            }
            BulletMovement.Fire(PlayerShell, BulletSpawnPoint.position, Direction).Damage = Damage;
            TextFileReader.instance.TotalFireBullet += 1;
            TextFileReader.instance.WeastBullet.text = TextFileReader.instance.TotalFireBullet.ToString("000");
        }

        public void ClickOnBombButton()
        {
            if (PlayerData.game == PlayerData.GameState.GameStart)
            {
                Instantiate(Bomb, transform.position, Quaternion.identity);
            }
        }
    }
}
