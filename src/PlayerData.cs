/// <summary>
/// Whether a level is being played: the menu sets GameOver, the level sets GameStart once the
/// player has skipped the map view, and the player's death sets GameOver again.
/// </summary>
public class PlayerData
{
    public enum GameState
    {
        GameStart,
        GameOver
    }
    public static GameState game;
}
