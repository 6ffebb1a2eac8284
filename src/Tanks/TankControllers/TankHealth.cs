using UnityEngine;

namespace Tanks.TankControllers
{
    /// <summary>
    /// The player's health. m_StartingHealth is the health left, set from the equipped health item;
    /// TotalHelth is what the level began with.
    /// </summary>
    public class TankHealth : MonoBehaviour
    {
        public static TankHealth Instance;
        public float m_StartingHealth = 100f;
        public float TotalHelth;
        private bool m_Dead;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            TotalHelth = m_StartingHealth;
        }

        /// <summary>
        /// The first time the health reaches zero the game is over.
        /// </summary>
        public void SetDamage(float damage)
        {
            if (m_Dead)
            {
                return;
            }
            m_StartingHealth -= damage;
            if (m_StartingHealth <= 0)
            {
                m_Dead = true;
                PlayerData.game = PlayerData.GameState.GameOver;
                TextFileReader.instance.GameOver();
            }
        }
    }
}
