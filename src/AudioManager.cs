/*
 * Keeps a persistent object holding a button-click AudioSource, reachable through a static
 * Instance set by the first AudioManager to start.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour
{
    public AudioSource ButtonClick;
    public static AudioManager Instance;
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (Instance == null)
        {
            Instance = this;
        }
        
    }

    private void Update()
    {
        
      



    }

    public void PlayeButtonClickSound()
    {
        ButtonClick.Play();
    }

   

    

}
