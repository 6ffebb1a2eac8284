/*
 * Unit tests that check the game's rules directly. Single components are probed on inactive
 * objects, and saved values are read back from PlayerPrefs. Whole flows run through the host's
 * commands, starting from the fresh world that the base class builds for each test. Later checks
 * inside one test rely on the state left by earlier ones.
 */
using System.Linq;
using Tanks;
using Tanks.TankControllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on, related cases grouped.</summary>
public class RuleTests : World
{
    /// <summary>
    /// The object is deactivated before AddComponent. By Unity's rules, the new component's Awake
    /// and Start then don't run, so only the methods the test calls act on it.
    /// </summary>
    static T Probe<T>() where T : Component, new()
    {
        GameObject go = new GameObject("probe");
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void BothGetDirectionsClassifyTheStruckFace()
    {
        AIPLayerMovement ai = Probe<AIPLayerMovement>();
        BulletMovement shell = Probe<BulletMovement>();
        // Each row is an offset pair with the face expected for it. In these rows a positive first
        // offset of 1.5 or more reads as Left and a negative one as Right. The second offset gives
        // Forward or Back. With (1.5, 1.5) the answer is Left, and (1.49, 0) falls through to
        // Back.
        float[,] offsets = { { -1.5f, 0 }, { 1.5f, 0 }, { 0, -1.5f }, { 0, 1.5f }, { 1.5f, 1.5f }, { 2, 0 }, { -2, 0 }, { 0, 2 }, { 1.49f, 0 }, { 0, -3 } };
        string[] faces = { "Right", "Left", "Back", "Forward", "Left", "Left", "Right", "Forward", "Back", "Back" };
        for (int i = 0; i < faces.Length; i++)
        {
            // Both movement classes must agree on every row.
            Assert.Equal(faces[i], ai.GetDirection(offsets[i, 0], offsets[i, 1]).ToString());
            Assert.Equal(faces[i], shell.GetDirection(offsets[i, 0], offsets[i, 1]).ToString());
        }
    }

    [Fact]
    public void TurnAnglesStayInTheirRangesAndSideStopsAreNeverBelowHalfAUnit()
    {
        AIPLayerMovement ai = Probe<AIPLayerMovement>();
        // 200 draws per face give confidence in the ranges. Forward lands in 90–269, Right in
        // 0–179 and Left in 180–359. Back lands outside 90–269, so it wraps round zero.
        for (int i = 0; i < 200; i++)
        {
            Assert.InRange(ai.GetRandomAngle(AIPLayerMovement.HitDirection.Forward), 90, 269);
            Assert.InRange(ai.GetRandomAngle(AIPLayerMovement.HitDirection.Right), 0, 179);
            Assert.InRange(ai.GetRandomAngle(AIPLayerMovement.HitDirection.Left), 180, 359);
            float back = ai.GetRandomAngle(AIPLayerMovement.HitDirection.Back);
            Assert.True(back < 90 || back >= 270);
            Assert.InRange(ai.MoveToWards(3, AIPLayerMovement.HitDirection.Left), 0.5f, 3);
        }
    }

    [Fact]
    public void GlobalStoresItsValuesInTheirOwnEncodings()
    {
        // The defaults are SingleJoyStickFire, SingleFire and level 1. Choosing DoubleJoyStickFire
        // stores the integer 1 under "ControllerType".
        Assert.Equal(Global.Controller.SingleJoyStickFire, G.PlayerController);
        G.PlayerController = Global.Controller.DoubleJoyStickFire;
        Assert.Equal(1, PlayerPrefs.GetInt("ControllerType", -1));
        Assert.Equal(Global.PlayerType.SingleFire, G.Player_Type);
        // The player type is read back from the stored integer, and 7 maps to LaserFire.
        PlayerPrefs.SetInt("Player_Type", 7);
        Assert.Equal(Global.PlayerType.LaserFire, G.Player_Type);
        Assert.Equal(1, G.currentlevel);
        // After index 48 is unlocked, calling SetLevelLockData(50) writes 1 under "levellock50".
        G.levels[48].Lock = false;
        G.SetLevelLockData(50);
        Assert.Equal(1, PlayerPrefs.GetInt("levellock50", 0));
        G.levels[3].Star = 2;
        G.SetLevelStarData(3);
        Assert.Equal(2, PlayerPrefs.GetInt("Star3", 0));
        // The introduction flag is kept per current level. Clearing it at level 0 writes
        // "IntroDone0", and level 1 also reads false.
        G.currentlevel = 0;
        Assert.True(G.Introduction);
        G.Introduction = false;
        Assert.Equal(1, PlayerPrefs.GetInt("IntroDone0", 0));
        Assert.False(G.Introduction);
        G.currentlevel = 1;
        Assert.False(G.Introduction);
        G.helthItems[0].Equipped[0] = false;
        Assert.Equal(0, G.TankHelthItemIndex);
    }

    [Fact]
    public void DailyBonusDayWrapsAfterEightAndTheTimerBorrowsOneStep()
    {
        DailyBonusController daily = Get<DailyBonusController>("DailyBonusScreen");
        // A day past the cycle wraps, so 9 becomes 1. Day 0 is stored as 0.
        daily.Day = 9;
        Assert.Equal(1, daily.Day);
        daily.Day = 0;
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBonusDay", -1));
        // Setting the second to −1 borrows from the higher fields: 1:00:−1 becomes 0:59:59, and
        // the bonus stays unavailable.
        daily.Hour = 1;
        daily.Minute = 0;
        daily.Second = -1;
        Assert.Equal(new[] { 0, 59, 59 }, new[] { daily.Hour, daily.Minute, daily.Second });
        Assert.False(daily.BonusAvailable);
        daily.Hour = 0;
        daily.Minute = 0;
        daily.RewardCollectButton.interactable = false;
        // The countdown reaches 0:00:00 only once the seconds are set. At that point the bonus
        // becomes available and the collect button is re-enabled.
        daily.Second = 0;
        Assert.True(daily.BonusAvailable && daily.RewardCollectButton.interactable);

        // Claiming on day 8 gives 3 spinners and 5 gems, then restarts the cycle at day 1.
        daily.Day = 8;
        Run("call UIHandler.ClickOnDailyBonus", "call DailyBonusController.ClickONClaimReward");
        Assert.Equal(3, G.RemainingSpinner);
        Assert.Equal(1, daily.Day);
        Assert.Equal(5, G.TotalGems);
    }

    [Fact]
    public void DailyBonusCycleSwapsFromCoinsToGemsAfterTheSeventhStep()
    {
        // Index 6 is the last step of the cycle. Collecting it pays 1000 coins, resets the index
        // to 0 and switches the reward to gems, so the next collect adds 1 gem and no coins.
        UI.playerInfo.BonusIndex = 6;
        UI.playerInfo.BonusAvailable = true;
        Run("call UIHandler.ClickOnCollectDailyReward");
        Assert.Equal(0, UI.playerInfo.BonusIndex);
        Assert.True(UI.playerInfo.Gem && !UI.playerInfo.Coin);
        Assert.Equal(1000, G.TotalCoins);
        UI.playerInfo.BonusAvailable = true;
        Run("call UIHandler.ClickOnCollectDailyReward");
        Assert.Equal(1, G.TotalGems);
        Assert.Equal(1000, G.TotalCoins);
    }

    [Fact]
    public void CameraBoundsFollowTheLevelBand()
    {
        // Levels 12, 17, 25 and 40 fall in different bands. Level −3 gets the same bounds as level
        // 40, the widest ones. The short wait lets the camera set its bounds after the scene
        // loads.
        int[] levels = { 12, 17, 25, 40, -3 };
        float[][] bounds = { new float[] { -30, 85, -85, 5 }, new float[] { -22, 90, -110, 45 }, new float[] { -35, 90, -110, 50 },
            new float[] { -40, 90, -135, 85 }, new float[] { -40, 90, -135, 85 } };
        for (int i = 0; i < levels.Length; i++)
        {
            G.currentlevel = levels[i];
            Run("scene GamePlay", "wait 0.02");
            CameraMovement camera = Camera.main.GetComponent<CameraMovement>();
            Assert.Equal(bounds[i], new[] { camera.minx, camera.maxx, camera.minz, camera.maxz });
        }
    }

    [Fact]
    public void CurrentLevelIsTheOneBeforeTheFirstLocked()
    {
        // At first only index 0 is unlocked. Unlocking all 50 gives 49, while locking index 0
        // gives −1.
        Assert.Equal(0, UI.getcurrentlevel());
        G.levels[1].Lock = false;
        Assert.Equal(1, UI.getcurrentlevel());
        foreach (int i in Enumerable.Range(0, 50)) G.levels[i].Lock = false;
        Assert.Equal(49, UI.getcurrentlevel());
        G.levels[0].Lock = true;
        Assert.Equal(-1, UI.getcurrentlevel());
    }

    [Fact]
    public void StarsCountTheAmmoAndHealthObjectivesAndTheBestIsKept()
    {
        PlayLevel();
        // The wait lets the level start before firing. Thirty-six shots and a starting health of
        // 20 earn one star, with no objective sprite and the second glow ring hidden.
        Run("wait 0.6");
        for (int i = 0; i < 36; i++) Run("call FireBullet.ClickOnFireButton");
        Get<TankHealth>("CompleteTank").m_StartingHealth = 20;
        DestroyAllEnemies();
        Run("wait 2.1");
        Assert.Equal(1, G.levels[0].Star);
        Assert.Null(Reader.Objectives[0].sprite);
        Assert.False(Reader.GlowRing[1].gameObject.activeSelf);

        // A replay that scores lower must not overwrite the stored 3 stars.
        G.levels[0].Star = 3;
        Run("call TextFileReader.Restart", "wait 1.1", "call TextFileReader.ClickOnSkip");
        Reader.TotalFireBullet = 36;
        DestroyAllEnemies();
        Run("wait 2.1");
        Assert.Equal(3, G.levels[0].Star);
    }

    [Fact]
    public void FollowFireTankAimsItsShellAtTheFirstEnemyInSight()
    {
        PlayLevel();
        // Only EnemyTank0 stays, frozen and with a long fire delay. One FollowFire shell fired
        // from the player's place should reach it, leaving its Helth at 80.
        for (int i = 1; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        G.Player_Type = Global.PlayerType.FollowFire;
        AIPLayerMovement enemy = Get<AIPLayerMovement>("EnemyTank0");
        enemy.movementSpeed = 0;
        enemy.Fire_Delay = 100;
        enemy.transform.position = new Vector3(12, 0.5f, -36);
        Run("wait 0.6", "call FireBullet.ClickOnFireButton", "wait 3");
        Assert.Equal(80, enemy.Helth);
    }

    [Fact]
    public void LevelRowsFollowTheirFormatsAndUnknownSectionsAreIgnored()
    {
        // Without the skip, the level stays in its map view while rows are fed in. After the
        // Bridges row, the Levels object holds 13 children.
        PlayLevel(false);
        Reader.GenerateLevel(new[] { "Bridges", "1 2 3 4 5 6" });
        Assert.Equal(13, Find("Levels").transform.childCount);
        // In this row the seventh field "d" selects Double fire, 250 is the health and 90 the yaw.
        // The new tank reuses the name EnemyTank0.
        Reader.GenerateLevel(new[] { "EnemyTank", "15 0.5 -15 0 90 0 d 250 7" });
        Assert.Equal(2, Engine.objects.Count(o => o.name == "EnemyTank0"));
        AIPLayerMovement added = Reader.AllEnemies.Last().GetComponent<AIPLayerMovement>();
        Assert.Equal(AIPLayerMovement.FireType.Double, added.Fire_Type);
        Assert.Equal(250, added.Helth);
        Assert.InRange(added.transform.eulerAngles.y, 89.9f, 90.1f);
        // For a CanonTower row, the fourth field sets the health. A SimpleTurrent row has only six
        // fields, so it gets 100 health and no parent.
        Reader.GenerateLevel(new[] { "CanonTower", "30 0.5 -30 300 12" });
        Assert.Equal(300, Reader.AllEnemies.Last().GetComponent<HundleRobotEnemy>().Helth);
        Reader.GenerateLevel(new[] { "SimpleTurrent", "33 0.5 -33 0 45 0" });
        Assert.Equal(100, Reader.AllEnemies.Last().GetComponent<HundleRobotEnemy>().Helth);
        Assert.Null(Reader.AllEnemies.Last().transform.parent);
    }

    [Fact]
    public void AnAchievementTierIsOfferedOnlyOnce()
    {
        CustomAchivement achievements = CustomAchivement.Instance;
        // The tier for 1 is offered once. After the collect, asking for tier 1 or 0 again offers
        // nothing. A star tier is a separate reward, and the collect-all button stays disabled.
        achievements.SetLevelCompleteAchivement(1);
        Assert.True(achievements.LevelCompletRewardAvailable);
        Find("AchievementScreen").SetActive(true);
        Run("call AchivementController.ClickOnCollectAllReward");
        achievements.SetLevelCompleteAchivement(1);
        achievements.SetLevelCompleteAchivement(0);
        Assert.False(achievements.LevelCompletRewardAvailable);
        achievements.SetStarCompleteAchivement(2);
        Assert.True(achievements.StarRewardAvailable);
        Assert.False(Get<Button>("CollectAllButton").interactable);
    }

    [Fact]
    public void DamageIsIgnoredOnceTheLevelIsCompleteAndThePlayerDiesOnce()
    {
        PlayLevel();
        // Once the level is complete, 500 damage destroys neither enemy.
        Reader.GameComplete = true;
        Run("call EnemyTank0 AIPLayerMovement.SetDamage 500", "call CanonTower(Clone) HundleRobotEnemy.SetDamage 500", "wait 0.05");
        Assert.Contains(Engine.objects, o => o.name == "EnemyTank0");
        Assert.Contains(Engine.objects, o => o.name == "CanonTower(Clone)");
        Reader.Messages = new System.Collections.Generic.List<string> { "gone" };
        // The first lethal hit shows the first message. A later hit must not show the changed one,
        // so the player dies only once.
        Run("call TankHealth.SetDamage 150");
        Reader.Messages[0] = "again";
        Run("call TankHealth.SetDamage 10");
        Assert.Equal("gone", TextOf("PlayerAlert"));
    }
}
