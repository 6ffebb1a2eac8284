/*
 * Holds achievement counters and reward flags in PlayerPrefs, behind properties that read and
 * write storage on every access and keep nothing in fields. Five counters store destroyed-tank
 * totals by fire type. The tank-unlock index and the two tier setters turn a rise in progress into
 * a set reward flag. The ten Available flags are what the achievement screen reads and then clears
 * on collect.
 */
using UnityEngine;

/// <summary>
/// Achievement progress, kept in PlayerPrefs like Global's values. It sits on the Global object,
/// so it lives in both scenes.
/// </summary>
public class CustomAchivement : MonoBehaviour
{
    public static CustomAchivement Instance;

    void Awake()
    {
        // The first copy to wake stays in Instance, and any copy reads the same keys.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Each counter reads 0 until it is first written, and the setter stores whatever it is given,
    /// so counting a kill means reading, adding one and writing back: 4 becomes 5.
    /// </summary>
    public int TotalSingleFireTankDestroy
    {
        get { return PlayerPrefs.GetInt("TotalSingleFireTankDestroy", 0); }
        set { PlayerPrefs.SetInt("TotalSingleFireTankDestroy", value); }
    }
    public int TotalDoubleFireTankDestroy
    {
        get { return PlayerPrefs.GetInt("TotalDoubleFireTankDestroy", 0); }
        set { PlayerPrefs.SetInt("TotalDoubleFireTankDestroy", value); }
    }
    public int TotalMissileFireTankDestroy
    {
        get { return PlayerPrefs.GetInt("TotalMissileFireTankDestroy", 0); }
        set { PlayerPrefs.SetInt("TotalMissileFireTankDestroy", value); }
    }
    public int TotalFollowFireTankDestroy
    {
        get { return PlayerPrefs.GetInt("TotalFollowFireTankDestroy", 0); }
        set { PlayerPrefs.SetInt("TotalFollowFireTankDestroy", value); }
    }
    public int TotalLaserFireTankDestroy
    {
        get { return PlayerPrefs.GetInt("TotalLaserFireTankDestroy", 0); }
        set { PlayerPrefs.SetInt("TotalLaserFireTankDestroy", value); }
    }

    /// <summary>
    /// Raising the index offers the tank-unlock reward.
    /// </summary>
    public int TankUnlockRewardindex
    {
        get { return PlayerPrefs.GetInt("TankUnlockRewardindex", 0); }
        set
        {
            // The getter still returns the old stored value here, which is why the comparison
            // comes before SetInt. With 2 stored, 3 offers the reward, while 3 again or 1 does
            // not; both are still stored, so the index can go down.
            if (value > TankUnlockRewardindex)
            {
                TankUnlockRewardAvailable = true;
            }
            PlayerPrefs.SetInt("TankUnlockRewardindex", value);
        }
    }

    /// <summary>
    /// A tier is offered once: only a tier above the stored one is stored and marks the reward.
    /// </summary>
    public void SetLevelCompleteAchivement(int tier)
    {
        // A missing key reads as -1, so tier 0 counts as new the first time. With 1 stored, tier 2
        // is stored and offered, and tier 1 or 2 again changes nothing; unlike the unlock index, a
        // lower tier is never stored.
        if (tier > PlayerPrefs.GetInt("LevelCompleteAchivement", -1))
        {
            PlayerPrefs.SetInt("LevelCompleteAchivement", tier);
            LevelCompletRewardAvailable = true;
        }
    }
    public void SetStarCompleteAchivement(int tier)
    {
        if (tier > PlayerPrefs.GetInt("StarCompleteAchivement", -1))
        {
            PlayerPrefs.SetInt("StarCompleteAchivement", tier);
            StarRewardAvailable = true;
        }
    }

    public bool TankUnlockRewardAvailable
    {
        // Each flag is one stored integer, 1 for set and 0 for clear, and any other stored value
        // reads as false. A flag only records that some reward is waiting, so two tier rises
        // before a collect still leave one flag.
        get { return PlayerPrefs.GetInt("TankUnlockRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("TankUnlockRewardAvailable", value ? 1 : 0); }
    }
    public bool LevelCompletRewardAvailable
    {
        get { return PlayerPrefs.GetInt("LevelCompletRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("LevelCompletRewardAvailable", value ? 1 : 0); }
    }
    public bool StarRewardAvailable
    {
        get { return PlayerPrefs.GetInt("StarRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("StarRewardAvailable", value ? 1 : 0); }
    }
    public bool SingleFireEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("SingleFireEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("SingleFireEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool DoubleFireEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("DoubleFireEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("DoubleFireEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool MissileFireEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("MissileFireEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("MissileFireEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool FollowFireEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("FollowFireEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("FollowFireEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool LaserFireEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("LaserFireEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("LaserFireEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool CanonTowerEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("CanonTowerEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("CanonTowerEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
    public bool ScifyEnemyDestroyRewardAvailable
    {
        get { return PlayerPrefs.GetInt("ScifyEnemyDestroyRewardAvailable", 0) == 1; }
        set { PlayerPrefs.SetInt("ScifyEnemyDestroyRewardAvailable", value ? 1 : 0); }
    }
}
