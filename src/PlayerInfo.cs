using System.Collections.Generic;

/// <summary>
/// The daily bonus state of the menu. Coins, gems and the current level are Global's own stored
/// values, so a collected bonus shows in the coin count.
/// </summary>
[System.Serializable]
public class PlayerInfo
{
    public bool BonusAvailable;
    public int BonusIndex;
    public bool Coin;
    public bool Gem;
    public System.DateTime NotificationSec;
    // Minutes between two bonuses.
    public int DailyBonusInterval;
    public List<int> BonusCoins = new List<int>();
    public List<int> BonusGems = new List<int>();

    public int TotalCoins
    {
        get { return Global.Instance.TotalCoins; }
        set { Global.Instance.TotalCoins = value; }
    }
    public int TotalGems
    {
        get { return Global.Instance.TotalGems; }
        set { Global.Instance.TotalGems = value; }
    }
    public int currentLevel
    {
        get { return Global.Instance.currentlevel; }
        set { Global.Instance.currentlevel = value; }
    }
}
