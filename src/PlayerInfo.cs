using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The daily bonus state of the menu, kept in PlayerPrefs across menu loads and restarts; the
/// cycle starts on coins. Coins, gems and the current level are Global's own stored values, so a
/// collected bonus shows in the coin count.
/// </summary>
[System.Serializable]
public class PlayerInfo
{
    public bool BonusAvailable
    {
        get { return (PlayerPrefs.GetInt("PlayerBonusAvailable", 0) == 0) ? false : true; }
        set { PlayerPrefs.SetInt("PlayerBonusAvailable", value ? 1 : 0); }
    }
    public int BonusIndex
    {
        get { return PlayerPrefs.GetInt("PlayerBonusIndex", 0); }
        set { PlayerPrefs.SetInt("PlayerBonusIndex", value); }
    }
    public bool Coin
    {
        get { return (PlayerPrefs.GetInt("PlayerBonusCoin", 1) == 0) ? false : true; }
        set { PlayerPrefs.SetInt("PlayerBonusCoin", value ? 1 : 0); }
    }
    public bool Gem
    {
        get { return (PlayerPrefs.GetInt("PlayerBonusGem", 0) == 0) ? false : true; }
        set { PlayerPrefs.SetInt("PlayerBonusGem", value ? 1 : 0); }
    }
    // The last collect time; never collected reads as the earliest time, so the bonus is ready.
    public System.DateTime NotificationSec
    {
        get { return System.DateTime.Parse(PlayerPrefs.GetString("PlayerNotificationSec", System.DateTime.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
        set { PlayerPrefs.SetString("PlayerNotificationSec", value.ToString(CultureInfo.InvariantCulture)); }
    }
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
