using System.Collections.Generic;
using UnityEngine;

namespace Tanks
{
    /// <summary>
    /// The player's gun: its damage, whether it may fire, and the enemies in clear sight that a
    /// follow shell may home on. The fire control itself is not part of these scripts.
    /// </summary>
    public class FireBullet : MonoBehaviour
    {
        public static FireBullet instance;
        public List<GameObject> FollowFireEnemies = new List<GameObject>();
        public float Damage;
        public bool CheckToFireNextbullet = true;

        void Awake()
        {
            instance = this;
        }
    }
}
