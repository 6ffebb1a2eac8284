using UnityEngine;

namespace Tanks.TankControllers
{
    /// <summary>
    /// The player's drive, steered by the scene's joystick: the tank faces the stick's direction
    /// and moves at the speed set by the level, with its engine sound.
    /// </summary>
    public class TankMovement : MonoBehaviour
    {
        public AudioSource m_MovementAudio;
        public float movement_speed;
        Vector3 StickDirection;

        /// <summary>The joystick's direction, x and z from -1 to 1; 0 0 lets go.</summary>
        public void MoveWithJoyStick(float x, float z)
        {
            StickDirection = new Vector3(x, 0, z);
        }

        void Update()
        {
            if (StickDirection != Vector3.zero && PlayerData.game == PlayerData.GameState.GameStart)
            {
                transform.rotation = Quaternion.LookRotation(StickDirection);
                GetComponent<Rigidbody>().velocity = transform.forward * movement_speed;
                if (!m_MovementAudio.isPlaying)
                {
                    m_MovementAudio.Play();
                }
            }
            else
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                m_MovementAudio.Stop();
            }
        }
    }
}
