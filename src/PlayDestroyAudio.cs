using UnityEngine;

/// <summary>
/// Sits disabled on an enemy's wreck; enabling it when the enemy dies plays the wreck's sound.
/// </summary>
public class PlayDestroyAudio : MonoBehaviour
{
    void OnEnable()
    {
        if (Global.Instance.Sound)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
