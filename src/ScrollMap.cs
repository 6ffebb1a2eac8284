using UnityEngine;

/// <summary>
/// Lets the player scroll the map camera; the menu and the level turn it on and off with enabled.
/// The scroll control itself is not part of these scripts.
/// </summary>
public class ScrollMap : MonoBehaviour
{
}
