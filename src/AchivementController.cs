/*
 * Mirrors CustomAchivement's ten stored reward flags on the collect-all button. Each time the
 * component is enabled it reads them and makes the button pressable if any is set, and the click
 * handler sets all ten to false and switches the button off. Both methods use
 * CustomAchivement.Instance, so that component must have woken first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievement screen. Its collect-all button is interactable while any reward is offered;
/// pressing it collects them all, and UIHandler then lets the screen close.
/// </summary>
public class AchivementController : MonoBehaviour
{
    public static AchivementController Instance;
    public Button CollectAllRewardButton;

    void Awake()
    {
        // Only the first copy to wake registers itself, and a later copy is not reachable through
        // Instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnEnable()
    {
        CustomAchivement a = CustomAchivement.Instance;
        CollectAllRewardButton.interactable = a.TankUnlockRewardAvailable || a.LevelCompletRewardAvailable || a.StarRewardAvailable ||
            a.SingleFireEnemyDestroyRewardAvailable || a.DoubleFireEnemyDestroyRewardAvailable || a.MissileFireEnemyDestroyRewardAvailable ||
            a.FollowFireEnemyDestroyRewardAvailable || a.LaserFireEnemyDestroyRewardAvailable || a.CanonTowerEnemyDestroyRewardAvailable ||
            a.ScifyEnemyDestroyRewardAvailable;
    }

    public void ClickOnCollectAllReward()
    {
        CustomAchivement a = CustomAchivement.Instance;
        a.TankUnlockRewardAvailable = false;
        a.LevelCompletRewardAvailable = false;
        a.StarRewardAvailable = false;
        a.SingleFireEnemyDestroyRewardAvailable = false;
        a.DoubleFireEnemyDestroyRewardAvailable = false;
        a.MissileFireEnemyDestroyRewardAvailable = false;
        a.FollowFireEnemyDestroyRewardAvailable = false;
        a.LaserFireEnemyDestroyRewardAvailable = false;
        a.CanonTowerEnemyDestroyRewardAvailable = false;
        a.ScifyEnemyDestroyRewardAvailable = false;
        // Switched off here as well, because the flags are only read again on the next OnEnable.
        CollectAllRewardButton.interactable = false;
    }
}
