using UnityEngine;

/// <summary>
/// The watch-video panel, given its title and instruction by the menu.
/// </summary>
public class WatchVideoPannelController : MonoBehaviour
{
    public string Instructionmessage;
    public string TitleMessage;
}
