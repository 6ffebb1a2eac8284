using UnityEngine;

namespace Tanks.TankControllers
{
    /// <summary>
    /// The player's drive: its engine sound and speed, set by the level. The driving control itself
    /// is not part of these scripts.
    /// </summary>
    public class TankMovement : MonoBehaviour
    {
        public AudioSource m_MovementAudio;
        public float movement_speed;
    }
}
