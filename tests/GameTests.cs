/*
 * Tests drive the game through scripted Run commands ("call", "wait" in game seconds, "spawn",
 * "click") and then check the scene's objects, texts, stored PlayerPrefs and Time.timeScale. Setup
 * always comes first: coins, flags and upgrade-screen purchases are done before PlayLevel, because
 * the level reads them when it is built. After PlayLevel, many tests cut the scene down with
 * StopTheFight or Object.Destroy so that one behaviour can be watched alone. Spawn and the "spawn"
 * command place prefab copies, which the checks then find by their "(Clone)" names. Positions used
 * below rely on level 1's layout, with the player tank starting at (6, 0.5, -42).
 */
using System.Linq;
using Tanks;
using Tanks.TankControllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's jobs (scene GamePlay, level 1), one test each, with the mistakes their code refuses.</summary>
public class GameTests : World
{
    /// <summary>
    /// Copies come out named with "(Clone)", as in "Defence1(Clone)", and the tests search for them
    /// under that name.
    /// </summary>
    static GameObject Spawn(string prefab, Vector3 at)
    {
        return Object.Instantiate((GameObject)Resources.Load(prefab), at, Quaternion.identity);
    }

    // Once the game has started, the enemy tanks not kept are taken away and the rest no longer chase.
    static void StopTheFight(params int[] keep)
    {
        // The 0.6 s wait is needed because skipping starts the game half a second later. If the
        // state were set to GameOver before then, the delayed start would put it back to GameStart
        // and the enemies would chase again.
        Run("wait 0.6");
        PlayerData.game = PlayerData.GameState.GameOver;
        // Indexes 0 to 4 are the five enemy tanks; StopTheFight(0, 1), for example, destroys tanks
        // 2, 3 and 4.
        for (int i = 0; i < 5; i++)
            if (!keep.Contains(i)) Object.Destroy(Find("EnemyTank" + i));
        // One short step lets the destroys take effect before the caller looks at the scene.
        Run("wait 0.02");
    }

    /// <summary>
    /// The tests read the player's m_StartingHealth as current health: it falls with each hit, for
    /// example from 100 to 70 after a 30-damage shell.
    /// </summary>
    static TankHealth Health { get { return Get<TankHealth>("CompleteTank"); } }

    [Fact]
    public void LevelOneIsBuiltFromItsFileThenShownAsAPausedMap()
    {
        // PlayLevel(false) stops short of skipping, so the level stays on its map view, with time
        // stopped and an overhead camera.
        PlayLevel(false);
        Assert.Equal(13, Find("Levels").transform.childCount);
        Assert.Equal(1, Find("pasted__group").transform.childCount);
        // Seven enemies means the five tanks EnemyTank0 to EnemyTank4 plus the cannon tower and
        // the sci-fi turret.
        Assert.Equal(7, Reader.AllEnemies.Count);
        Assert.Equal(7, Reader.TotalEnemy);
        // The enemy count is padded to two digits and the 35-bullet limit to three.
        Assert.Equal("/07", TextOf("TotalTank"));
        Assert.Equal("/035", TextOf("TotalBullet"));
        Assert.Equal("Complete Level With 35 Bullets", TextOf("WinObjective2"));
        AIPLayerMovement laser = Get<AIPLayerMovement>("EnemyTank4");
        Assert.Equal(AIPLayerMovement.FireType.Laser, laser.Fire_Type);
        Assert.Equal(100, laser.Helth);
        Assert.Equal(10, laser.Damage);
        Assert.Equal(new Vector3(30, 0.5f, -42), laser.transform.position);
        Assert.Equal(10, Get<HundleRobotEnemy>("CanonTower(Clone)").Damage);
        Assert.Equal(new Vector3(8, 1, 10), Find("Ground").transform.localScale);
        Assert.Equal("WallTheme0", Reader.Cube.GetComponent<MeshRenderer>().sharedMaterials[0].name);
        Assert.True(Active("MapView"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(30, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(24, 60, -24), Camera.main.transform.position);
        // A forward y of -1 means the camera looks straight down onto the map.
        Assert.Equal(-1, Camera.main.transform.forward.y, 3);
    }

    [Fact]
    public void PlayerTankTakesTheEquippedItemsAndControllerAndTheIntroShowsOnce()
    {
        // Each item's buy button is pressed twice before the item shows as equipped in the level.
        // The controller choice of 1 is what later shows the DoubleJoyStick.
        G.TotalCoins = 1000;
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickOnSelectMovementSpeed", "call UIHandler.ClickonBuybutton 1",
            "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickOnSelectExtraWeapon", "call UIHandler.ClickonBuybutton 0",
            "call UIHandler.ClickonBuybutton 0", "call UIHandler.SelectControllerButton 1", "call UIHandler.ClickOnUpgradeBackButton");
        PlayLevel(false);
        // These values come from the purchases above: speed 12, the speed texture and extra weapon
        // 0. The top part stays hidden.
        Assert.Equal(12, Get<TankMovement>("CompleteTank").movement_speed);
        Assert.Equal(100, Health.m_StartingHealth);
        Assert.Equal(20, Get<FireBullet>("CompleteTank").Damage);
        Assert.Equal("TankType0", Get<MeshFilter>("TankUpPart").mesh.name);
        Assert.Equal("SpeedTexture1", Get<MeshRenderer>("TankDownPart").materials[0].mainTexture.name);
        Assert.True(Active("ExtraWeapon0"));
        Assert.False(Active("Top"));
        Assert.True(Active("DoubleJoyStick"));
        Assert.True(Active("IntroductionScreen"));
        // Restart reloads the level after about a second. On this second play the introduction
        // screen no longer appears.
        Run("call TextFileReader.Restart", "wait 1.1");
        Assert.False(Active("IntroductionScreen"));
        Assert.False(Active("ExtraWeapon1"));
    }

    [Fact]
    public void SkipPlacesThePlayerAndStartsTheGameHalfASecondLater()
    {
        // Setting Bomb beforehand is what brings up BombButton; MissileButton stays hidden.
        G.Bomb = true;
        PlayLevel();
        Assert.True(Active("CompleteTank"));
        Assert.Equal(new Vector3(6, 0.5f, -42), Find("CompleteTank").transform.position);
        Assert.Equal(new Vector3(32, 80.5f, -72), Camera.main.transform.position);
        Assert.Equal(40, Camera.main.orthographicSize);
        Assert.True(Active("BombButton") && Active("Boundry"));
        Assert.False(Active("MissileButton") || Active("MapView"));
        // Time runs as soon as the level is skipped, but the game state stays GameOver for half a
        // second. The 0.55 s wait leaves a small margin past that.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(PlayerData.GameState.GameOver, PlayerData.game);
        Run("wait 0.55");
        Assert.Equal(PlayerData.GameState.GameStart, PlayerData.game);
    }

    [Fact]
    public void OwnedDefenceWaitsForAQuickTapOnTheGroundAndIsUsedUp()
    {
        // This buys defence item 1 and equips it, so the skip opens the placing screen instead of
        // starting play.
        G.TotalCoins = 1000;
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickOnSelectDefence", "call UIHandler.ClickonBuybutton 1",
            "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickOnUpgradeBackButton");
        PlayLevel();
        Assert.True(Active("PutDefenceScreen"));
        Assert.True(Camera.main.GetComponent<ScrollMap>().enabled);
        Assert.False(Active("Boundry"));
        // The wait lets the game start before any press is made.
        Run("wait 0.6");
        // A press held for 0.5 s before release does not count as a tap, so no defence is placed.
        Input.mouseDown = true;
        Run("wait 0.5");
        Input.mouseUp = true;
        Run("wait 0.02");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Defence1(Clone)");
        // The point (960, 540) is the middle of the 1920 by 1080 screen, so the ray from the
        // camera hits the ground below its centre. The defence lands at ground height, y 0.
        Run("click 960 540");
        Assert.Equal(0, Find("Defence1(Clone)").transform.position.y);
        // Placing the defence uses it up: the flag, the purchase and the equipped setting (stored
        // as 0) are all cleared.
        Assert.False(G.Defence);
        Assert.False(G.DefenceItemPurchesed[1]);
        Assert.Equal(0, PlayerPrefs.GetInt("DefenceItemEquipped1", -1));
        Assert.False(Camera.main.GetComponent<ScrollMap>().enabled);
        Assert.True(Active("Boundry"));
        Assert.Equal(PlayerData.GameState.GameStart, PlayerData.game);
        Run("wait 2");
        Assert.False(Active("PutDefenceScreen"));

        // An enemy in its sight is fired at, one shell a second, until it is destroyed.
        for (int i = 1; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        GameObject enemy = Find("EnemyTank0");
        AIPLayerMovement ai = enemy.GetComponent<AIPLayerMovement>();
        ai.movementSpeed = 0;
        // The enemy is held still 6 units in front of the defence and 0.5 up, at tank height, so
        // it stays in sight.
        enemy.transform.position = Find("Defence1(Clone)").transform.position + new Vector3(0, 0.5f, 6);
        Run("wait 1.6");
        // After 1.6 s, exactly one shell has landed for 50 of the enemy's 100 health. Only one
        // defence shell exists at a time, and a second one a second later finishes the enemy.
        Assert.Equal(50, ai.Helth);
        Assert.Equal(1, Engine.objects.Count(o => o.name == "DefenceShell(Clone)"));
        Run("wait 1");
        Assert.True(enemy == null);
    }

    [Fact]
    public void CameraEasesTowardThePlayerOnceTheGameRuns()
    {
        PlayLevel();
        Vector3 start = Camera.main.transform.position;
        // For the first 0.4 s the game has not started yet, so the camera keeps its place.
        Run("wait 0.4");
        Assert.Equal(start, Camera.main.transform.position);
        Run("wait 3");
        Vector3 now = Camera.main.transform.position;
        Assert.True(now.x > start.x && now.x <= 60);
        Assert.True(now.z > start.z);
        // After three more seconds, the camera has moved in x (staying at or below 60) and in z,
        // but its height is unchanged.
        Assert.Equal(start.y, now.y, 3);
    }

    [Fact]
    public void EnemiesWanderChaseAimAndFireAtThePlayerInSight()
    {
        PlayLevel();
        Vector3[] start = Enumerable.Range(0, 5).Select(i => Find("EnemyTank" + i).transform.position).ToArray();
        Run("wait 8");
        // At least four of the five tanks must have moved in 8 s; one that stays put is tolerated.
        Assert.True(Enumerable.Range(0, 5).Count(i => Find("EnemyTank" + i).transform.position != start[i]) >= 4);
        Assert.NotEmpty(FireBullet.instance.FollowFireEnemies);
        Assert.True(Health.m_StartingHealth < 100);
        AIPLayerMovement ai = Get<AIPLayerMovement>("EnemyTank1");
        // The tank's parts are expected in this hierarchy: Center and the upper part under the
        // tank, and S1 under the upper part.
        Assert.Same(ai.transform, ai.Center.parent);
        Assert.Same(ai.Tank_UpPart.transform, ai.S1.parent);
        Assert.Same(ai.transform, ai.Tank_UpPart.transform.parent);

        AIPLayerMovement laser = Get<AIPLayerMovement>("EnemyTank4");
        Run("call EnemyTank4 AIPLayerMovement.LaserFire");
        Vector3 aim = (laser.LaserDirTarget.transform.position - laser.LasetTransform.position).normalized;
        // A dot product of 1 (to three places) means the newest laser beam points exactly along
        // the line from LasetTransform to LaserDirTarget.
        Assert.Equal(1, Vector3.Dot(aim, Engine.objects.Last(o => o.name == "LaserBeam(Clone)").transform.forward), 3);
    }

    [Fact]
    public void TowerAndTurretFireOneShellAtATimeAtThePlayerInSight()
    {
        PlayLevel();
        for (int i = 0; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        // With every tank gone, the player is placed where the tower and the turret can both see
        // it.
        Find("CompleteTank").transform.position = new Vector3(24, 0.5f, -6);
        // Sixty steps of 0.2 s cover 12 s. At each step there are at most two robot shells, one
        // per shooter.
        for (int i = 0; i < 60; i++)
        {
            Run("wait 0.2");
            Assert.InRange(Engine.objects.Count(o => o.name == "RobotShell(Clone)"), 0, 2);
        }
        // The turret's shell lands after about 7 s, the tower's after about 11 s; 10 each.
        Assert.Equal(80, Health.m_StartingHealth);
    }

    [Fact]
    public void EnemyTurnsAwayFromTheWallItDrivesInto()
    {
        PlayLevel();
        // Only tank 0 is kept. With the state at GameOver, it wanders instead of chasing the
        // player.
        StopTheFight(0);
        GameObject tank = Find("EnemyTank0");
        tank.transform.position = new Vector3(24, 0.5f, -45);
        // A yaw of 180 sets the tank driving toward -z, into the wall near z -47.5.
        tank.transform.rotation = Quaternion.Euler(0, 180, 0);
        Run("wait 3");
        // After 3 s, the tank must be facing +z and must never have passed z -47.5.
        Assert.True(tank.transform.forward.z > 0);
        Assert.True(tank.transform.position.z > -47.5f);
    }

    [Fact]
    public void EnemyClosingInOnThePlayerIsHeldOutsideAPillar()
    {
        PlayLevel();
        // Unlike StopTheFight, the game is left running, so tank 0 keeps chasing. Both tanks are
        // at x 37.8, which puts the pillar between them.
        Run("wait 0.6");
        for (int i = 1; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        Find("CompleteTank").transform.position = new Vector3(37.8f, 0.5f, -46);
        GameObject tank = Find("EnemyTank0");
        tank.transform.position = new Vector3(37.8f, 0.5f, -26);
        for (int i = 0; i < 40; i++)
        {
            // Health is refilled at every step so the player survives the whole approach.
            Health.m_StartingHealth = 100;
            Run("wait 0.1");
            // The pillar at (36, -36) spans z from -37.5 to -34.5; the tank's box is 1 wide.
            Assert.True(tank.transform.position.z >= -34.1f);
        }
        // The pillar's face at -34.5 plus half the tank's width of 1 gives -34.0. The checks
        // therefore allow z down to -34.1 and require the tank to end up closer than -33.9,
        // pressed against the pillar.
        Assert.True(tank.transform.position.z < -33.9f);
    }

    [Fact]
    public void EnemyTanksJoinTheTargetsOfADefenceInSight()
    {
        PlayLevel();
        Run("wait 0.6");
        // A defence is placed in the path of the stopped tank 0.
        GameObject defence = Spawn("Defence0", new Vector3(9, 0, -15));
        Get<AIPLayerMovement>("EnemyTank0").movementSpeed = 0;
        Run("wait 0.1");
        // Within 0.1 s, each side has recorded the other: tank 4 holds the defence, and the
        // defence lists tank 0 among its targets.
        Assert.Same(defence, Get<AIPLayerMovement>("EnemyTank4").Defence);
        Assert.Contains(Find("EnemyTank0"), defence.GetComponent<HandleDefence>().Targets);
    }

    [Fact]
    public void PlayerShellBreaksABreakableWallAndDamagesEnemies()
    {
        PlayLevel();
        StopTheFight();
        // A shell spawned in a breakable wall destroys it. This leaves 7 of the 13 children under
        // Levels and shows a wall explosion.
        Run("spawn PlayerShell 22.4 1.5 -24", "wait 0.05");
        Assert.Equal(7, Find("Levels").transform.childCount);
        Assert.Contains(Engine.objects, o => o.name == "WallExplosion(Clone)");
        Assert.DoesNotContain(Engine.objects, o => o.name == "PlayerShell(Clone)");
        // A shell spawned below ground, at y -0.5, is also removed.
        Run("spawn PlayerShell 24 -0.5 -24", "wait 0.05");
        Assert.DoesNotContain(Engine.objects, o => o.name == "PlayerShell(Clone)");
        Vector3 tower = Find("CanonTower(Clone)").transform.position;
        Shell(tower, 100);
        Run("wait 0.05");
        Assert.DoesNotContain(Engine.objects, o => o.name == "CanonTower(Clone)");
        // Of the seven enemies, only the sci-fi turret is left once the tanks and the tower are
        // gone.
        Assert.Equal(1, Reader.TotalEnemy);

        // Fired at the right wall, a shell comes back across the arena and bursts on the left wall.
        GameObject shell = Spawn("PlayerShell", new Vector3(46, 0.5f, -30));
        shell.GetComponent<BulletMovement>().DirectionVector = new Vector3(1, 0, 0);
        // At 24 units a second toward +x, the shell reaches the right wall within 0.2 s. It
        // bounces once and comes back toward -x.
        shell.GetComponent<Rigidbody>().velocity = new Vector3(24, 0, 0);
        Run("wait 0.2");
        Assert.Equal(1, shell.GetComponent<BulletMovement>().HitCount);
        Assert.True(shell.transform.position.x < 47.9f && shell.GetComponent<Rigidbody>().velocity.x < 0);
        Run("wait 1.5");
        // Crossing the arena of about 38 units takes roughly 1.6 s, so by 1.7 s the shell is past
        // x 10. It bursts on the left wall before 2.2 s.
        Assert.True(shell != null && shell.transform.position.x < 10);
        Run("wait 0.5");
        Assert.True(shell == null);
    }

    [Fact]
    public void EnemyShellsHitThePlayerBounceOffWallsAndMeetBullets()
    {
        PlayLevel();
        StopTheFight();
        // The shell starts half a unit from the player tank at (6, 0.5, -42), so it hits at once:
        // 100 - 30 = 70.
        GameObject hit = Spawn("CompleteEnemyShell", new Vector3(6, 0.5f, -42.5f));
        hit.GetComponent<BulletMovement>().Damage = 30;
        Run("wait 0.05");
        Assert.Equal(70, Health.m_StartingHealth);
        Assert.True(hit == null);

        GameObject bouncer = Spawn("CompleteEnemyShell", new Vector3(46, 0.5f, -30));
        BulletMovement bounce = bouncer.GetComponent<BulletMovement>();
        // With HitCapability 2, one wall hit does not destroy the shell; it turns it back, so
        // forward.x is near -1.
        bounce.HitCapability = 2;
        bounce.DirectionVector = new Vector3(1, 0, 0);
        bouncer.GetComponent<Rigidbody>().velocity = new Vector3(6, 0, 0);
        Run("wait 0.5");
        Assert.Equal(1, bounce.HitCount);
        Assert.True(bouncer.transform.forward.x < -0.99f);

        GameObject shell = Spawn("CompleteEnemyShell", new Vector3(20, 0.5f, -20));
        // An enemy shell and a player shell spawned at the same point destroy each other.
        Run("spawn PlayerShell 20 0.5 -20", "wait 0.05");
        Assert.True(shell == null);
        Assert.DoesNotContain(Engine.objects, o => o.name == "PlayerShell(Clone)");
    }

    [Fact]
    public void FollowShellsHomeOnThePlayerAndMissilesFlyAnArcOntoIt()
    {
        PlayLevel();
        StopTheFight();
        GameObject follow = Spawn("CompleteEnemyShell", new Vector3(6, 0.5f, -32));
        follow.GetComponent<BulletMovement>().FollowBullet = true;
        follow.GetComponent<BulletMovement>().CheckEnemy = true;
        follow.GetComponent<BulletMovement>().Damage = 10;
        Run("wait 0.1");
        // Moving from z -32 to about -35 in 0.1 s shows the shell heading toward the player at z
        // -42, and not along its own forward direction. Its hit then takes the player from 100 to
        // 90.
        Assert.InRange(follow.transform.position.z, -35.1f, -34.9f);
        Run("wait 0.5");
        Assert.Equal(90, Health.m_StartingHealth);

        // Behind the pillar at (12, -15) it flies straight on.
        GameObject hidden = Spawn("CompleteEnemyShell", new Vector3(12, 0.5f, -10));
        hidden.GetComponent<BulletMovement>().FollowBullet = true;
        hidden.GetComponent<BulletMovement>().CheckEnemy = true;
        Run("wait 0.05");
        // With the pillar in the way, the shell keeps its own heading and moves 3 units to z -7,
        // away from the player.
        Assert.Equal(new Vector3(12, 0.5f, -7), hidden.transform.position);

        GameObject missile = Spawn("EnemyMissile", new Vector3(6, 0.5f, -30));
        missile.GetComponent<Launcher>().Damage = 25;
        Run("wait 0.5");
        // The missile first climbs above y 3, then comes down on the player: 90 - 25 = 65.
        Assert.True(missile.transform.position.y > 3);
        Run("wait 2");
        Assert.Equal(65, Health.m_StartingHealth);
        Assert.True(missile == null);
    }

    [Fact]
    public void BombDamagesTheEnemiesStillInsideAfterOneSecondThenGoes()
    {
        PlayLevel();
        // Tanks 0 and 1 are kept and held still so that a bomb can be dropped on each.
        StopTheFight(0, 1);
        Get<AIPLayerMovement>("EnemyTank0").movementSpeed = 0;
        Get<AIPLayerMovement>("EnemyTank1").movementSpeed = 0;
        Vector3 first = Find("EnemyTank0").transform.position, second = Find("EnemyTank1").transform.position;
        Run("spawn Bomb " + first.x + " 0.5 " + first.z, "spawn Bomb " + second.x + " 0.5 " + second.z, "wait 0.5");
        // At 0.5 s, tank 1 is moved out of its bomb's reach, so only tank 0 is still inside when
        // the bombs go off at one second.
        Find("EnemyTank1").transform.position = new Vector3(24, 0.5f, -12);
        Run("wait 0.55");
        Assert.DoesNotContain(Engine.objects, o => o.name == "EnemyTank0");
        Assert.Contains(Engine.objects, o => o.name == "EnemyTank1");
        // RemainingTank counts tanks destroyed, not tanks left: 04 is the three tanks StopTheFight
        // removed plus the one killed by the bomb.
        Assert.Equal("04", TextOf("RemainingTank"));
        Run("wait 1");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Bomb(Clone)");
    }

    [Fact]
    public void EnemyDeathFillsTheBarExplodesScattersTheWreckAndIsCounted()
    {
        PlayLevel();
        Run("call EnemyTank0 AIPLayerMovement.SetDamage 50");
        AIPLayerMovement ai = Get<AIPLayerMovement>("EnemyTank0");
        // The health bar shows the fraction of health left, so 50 damage out of 100 gives 0.5.
        Assert.Equal(0.5f, ai.HelthBar.value);
        GameObject wreck = ai.Tank_Destroy;
        Run("call EnemyTank0 AIPLayerMovement.SetDamage 50", "wait 0.1");
        Assert.DoesNotContain(Engine.objects, o => o.name == "EnemyTank0");
        // The wreck is detached from the dying tank and plays its sound.
        Assert.Null(wreck.transform.parent);
        Assert.True(wreck.GetComponent<AudioSource>().isPlaying);
        Transform pieces = Find("TankExplosion(Clone)").transform.GetChild(0).GetChild(0);
        // The explosion's first two pieces are thrown in opposite x directions, and the second
        // piece gets a collider.
        Assert.True(pieces.GetChild(0).GetComponent<Rigidbody>().velocity.x < 0);
        Assert.True(pieces.GetChild(1).GetComponent<Rigidbody>().velocity.x > 0);
        Assert.NotNull(pieces.GetChild(1).GetComponent<BoxCollider>());
        Assert.Equal(1, CustomAchivement.Instance.TotalSingleFireTankDestroy);
        Assert.Equal("01", TextOf("RemainingTank"));
        // A dead tank is dropped from FireBullet's list of follow-fire enemies.
        Assert.DoesNotContain(ai.gameObject, FireBullet.instance.FollowFireEnemies);
    }

    [Fact]
    public void WreckStaysSilentWithSoundOff()
    {
        // With sound switched off before the level starts, the wreck stays silent and the level's
        // audio source is set to volume 0.
        G.Sound = false;
        PlayLevel();
        GameObject wreck = Get<AIPLayerMovement>("EnemyTank0").Tank_Destroy;
        Run("call EnemyTank0 AIPLayerMovement.SetDamage 100");
        Assert.False(wreck.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, Get<AudioSource>("LevelManager").volume);
    }

    [Fact]
    public void LastEnemyCompletesTheLevelWithStarsAndTheNextLevelFollows()
    {
        PlayLevel();
        DestroyAllEnemies();
        Assert.True(Reader.GameComplete);
        // Index 1 is level two. Finishing level one unlocks it, stores levellock1 as 1 and stores
        // the achievement value 0.
        Assert.False(G.levels[1].Lock);
        Assert.Equal(1, PlayerPrefs.GetInt("levellock1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleteAchivement", -1));
        Run("wait 2.1");
        Assert.True(Active("NextGamePannel"));
        // Three stars are stored for level one, the third star is gold, and the second objective
        // (35 bullets) is checked off.
        Assert.Equal(3, PlayerPrefs.GetInt("Star0", 0));
        Assert.Equal("GoldStar", Reader.Stars[2].sprite.name);
        Assert.Equal("GreenCheck", Reader.Objectives[1].sprite.name);
        Run("call TextFileReader.GenerateNextLevel");
        Assert.Contains("Analytics event: ArmyTank_CompleteLevel_1", Output.ToString());
        // currentlevel counts from 0, so 1 means level two. The LevelScreen scene loads about a
        // second later.
        Assert.Equal(1, G.currentlevel);
        Run("wait 1.1");
        Assert.Equal("LevelScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelTwoIsPlayedFromTheMenuWithTheEnemiesItsShutterShows()
    {
        PlayLevel();
        DestroyAllEnemies();
        Run("wait 2.1", "call TextFileReader.GenerateNextLevel", "wait 1.1");
        PlayLevel(false);
        Assert.Equal(1, G.currentlevel);
        // Each tank's Fire_Type cast to int gives 0 to 4. These are counted in the order of the
        // level's single, double, missile, follow and laser fields.
        int[] kinds = Reader.AllEnemies.Where(e => e.GetComponent<AIPLayerMovement>() != null)
            .Select(e => (int)e.GetComponent<AIPLayerMovement>().Fire_Type).ToArray();
        Global.Levels level = G.levels[1];
        Assert.Equal(new[] { level.SingleFireEnemy, level.DoubleFireEnemy, level.MissileFireEnemy, level.FollowFireEnemy, level.LaserFireEnemy },
            Enumerable.Range(0, 5).Select(k => kinds.Count(t => t == k)));
        // Enemies without AIPLayerMovement are the towers and turrets.
        Assert.Equal(level.CanonTowerEnemy + level.ScifiTurrentEnemy, Reader.AllEnemies.Count - kinds.Length);
        Assert.Equal(Reader.AllEnemies.Count, Reader.TotalEnemy);
        Run("call TextFileReader.ClickOnSkip");
        DestroyAllEnemies();
        Assert.True(Reader.GameComplete);
        Assert.False(G.levels[2].Lock);
    }

    [Fact]
    public void LastLevelCompletedShowsTheClosingMessage()
    {
        // Map shutter 49 selects the fiftieth and last level.
        Run("call UIHandler.ClickOnPlayButtonUp", "call UIHandler.SetTheMapShutter 49", "call UIHandler.ClickOnMapScreenPlayButton",
            "wait 1.1", "call TextFileReader.ClickOnSkip");
        // The expected total leaves out that level's double-fire and cannon-tower counts.
        Assert.Equal(G.levels[49].SingleFireEnemy + G.levels[49].MissileFireEnemy + G.levels[49].FollowFireEnemy
            + G.levels[49].LaserFireEnemy + G.levels[49].ScifiTurrentEnemy, Reader.TotalEnemy);
        DestroyAllEnemies();
        Run("wait 5.1");
        Assert.Contains("Last level completed", Output.ToString());
        Assert.True(Active("MassageScreen"));
        Assert.Equal("Congratulations, You Have Completed All Levels.", TextOf("Message"));
        Assert.Equal("Congratulations", TextOf("Header"));
        Assert.False(G.levels[49].Lock);
    }

    [Fact]
    public void PlayerDeathShowsAnAlertThenTheGameOverPanelAndRestartReloads()
    {
        PlayLevel();
        // The wait lets the game start before the player tank is killed outright with 100 damage.
        Run("wait 0.6", "call TankHealth.SetDamage 100");
        Assert.Equal(PlayerData.GameState.GameOver, PlayerData.game);
        // The alert text is one of the messages the reader holds. The game-over panel appears only
        // 2 s later.
        Assert.Contains(TextOf("PlayerAlert"), Reader.Messages);
        Assert.False(Active("GameOverPannel"));
        Run("wait 2");
        Assert.True(Active("GameOverPannel"));
        TextFileReader before = Reader;
        Run("call TextFileReader.Restart", "wait 1.1");
        Assert.Contains("Interstitial requested", Output.ToString());
        // A different reader instance shows the scene was rebuilt. The level opens on its map
        // again, and level two stays locked.
        Assert.NotSame(before, Reader);
        Assert.True(Active("MapView"));
        Assert.Equal(0, PlayerPrefs.GetInt("levellock1", 0));
    }

    [Fact]
    public void ReloadRestartsTheLevelAndGoToHomeReturnsToTheMenu()
    {
        PlayLevel();
        TextFileReader before = Reader;
        Run("call TextFileReader.Reload", "wait 1.1");
        Assert.NotSame(before, Reader);
        Run("call TextFileReader.ClickOnSkip", "call TextFileReader.GoToHome", "wait 1.1");
        Assert.Equal("LevelScreen", SceneManager.GetActiveScene().name);
        Assert.Equal(0, G.currentlevel);
    }

    [Fact]
    public void LeavingALevelPartWayNeverCompletesIt()
    {
        PlayLevel(false);
        // The restart gets the first play's introduction out of the way before the level is
        // skipped.
        Run("call TextFileReader.Restart", "wait 1.1", "call TextFileReader.ClickOnSkip", "wait 0.6");
        // The towers go first, so the five tanks left are the last ones counted.
        Find("CanonTower(Clone)").GetComponent<HundleRobotEnemy>().SetDamage(1000);
        Find("ScifiTurret(Clone)").GetComponent<HundleRobotEnemy>().SetDamage(1000);
        Run("call TextFileReader.ClickOnPauseButton", "call TextFileReader.GoToHome", "wait 1.1");
        Assert.Equal("LevelScreen", SceneManager.GetActiveScene().name);
        // Leaving through pause and home stores neither the unlock nor the achievement; -1 is the
        // default when the key is missing.
        Assert.Equal(0, PlayerPrefs.GetInt("levellock1", 0));
        Assert.Equal(-1, PlayerPrefs.GetInt("LevelCompleteAchivement", -1));
    }

    [Fact]
    public void PauseStopsTimeAndFiringAndResumingAllowsFiringHalfASecondLater()
    {
        PlayLevel();
        Run("wait 0.6", "call TextFileReader.ClickOnPauseButton");
        Assert.Equal(0, Time.timeScale);
        // Pausing stops time and also blocks firing.
        Assert.False(FireBullet.instance.CheckToFireNextbullet);
        Assert.True(Active("PausePannel") && Active("SingleStickCheck"));
        Assert.Equal("PauseScreenAnimation", Get<Animator>("PausePannel").state);
        Assert.Equal("SwitchOn", Get<Image>("MusicSwitch").sprite.name);
        Run("call TextFileReader.ClickOnMusicSwitch");
        Assert.False(G.Music);
        // Turning music off stops the Global audio source, and turning sound off sets the tank's
        // volume to 0.
        Assert.False(Get<AudioSource>("Global").isPlaying);
        Run("call TextFileReader.ClickOnSoundSwitch");
        Assert.False(G.Sound);
        Assert.Equal(0, Get<AudioSource>("CompleteTank").volume);
        Run("call TextFileReader.SelectController 1");
        Assert.True(Active("DoubleJoyStick"));
        // Time is back to 1 within 0.4 s, but firing stays blocked until about half a second after
        // resuming; the 0.2 s more confirms it.
        Run("call TextFileReader.HidePauseScreen", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
        Assert.False(FireBullet.instance.CheckToFireNextbullet);
        Run("wait 0.2");
        Assert.True(FireBullet.instance.CheckToFireNextbullet);
        Run("call TextFileReader.ClickOnMapButton");
        Assert.True(Active("MapView"));
        Assert.Equal(0, Time.timeScale);
        // The map view stops time again and tilts the camera to look straight down, 90 degrees
        // about x.
        Assert.InRange(Camera.main.transform.eulerAngles.x, 89.9f, 90.1f);
    }

    [Fact]
    public void DoubleStickIsRefusedInTheGameForTheMissileTank()
    {
        G.TotalCoins = 100000;
        // The purchases on the upgrade screen's opening tab leave the missile-fire tank equipped,
        // as the warning shows.
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickonBuybutton 2",
            "call UIHandler.ClickonBuybutton 2", "call UIHandler.ClickOnUpgradeBackButton");
        PlayLevel();
        Run("call TextFileReader.SelectController 1");
        Assert.Equal("You can not set the double joy stick controller in missile fire tank.", TextOf("Message"));
        Assert.Equal("Warning", TextOf("Header"));
        Assert.False(Active("DoubleJoyStick"));
    }

    [Fact]
    public void FireButtonShootsWithTheEquippedDamageAndCountsEachShotAndTheBombGoesDownAtTheTank()
    {
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickOnTankDamageSelectionTab", "call UIHandler.ClickonBuybutton 1",
            "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickOnUpgradeBackButton");
        PlayLevel();
        // A shot fired before the game has started is not counted.
        Run("call FireBullet.ClickOnFireButton");
        Assert.Equal("000", TextOf("WastedBullet"));
        for (int i = 1; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        Run("wait 0.6");
        AIPLayerMovement enemy = Get<AIPLayerMovement>("EnemyTank0");
        enemy.movementSpeed = 0;
        // With the other tanks gone, tank 0 is held still 5 units in front of the player.
        enemy.transform.position = new Vector3(6, 0.5f, -37);
        Run("call FireBullet.ClickOnFireButton", "wait 0.5", "call FireBullet.ClickOnFireButton");
        // Both shots are counted, and together they bring the enemy from 100 to 70.
        Assert.Equal("002", TextOf("WastedBullet"));
        Run("wait 1");
        Assert.Equal(70, enemy.Helth);
        // A shot while paused is not counted; TotalFireBullet stays 2.
        Run("call TextFileReader.ClickOnPauseButton", "call FireBullet.ClickOnFireButton");
        Assert.Equal(2, Reader.TotalFireBullet);

        // The 0.6 s wait lets firing resume after unpausing.
        Run("call TextFileReader.HidePauseScreen", "wait 0.6");
        enemy.transform.position = new Vector3(8, 0.5f, -42);
        // The tank is placed 2 units from the player. The bomb dropped at the player's tank
        // destroys it when it goes off after one second.
        Run("call FireBullet.ClickOnBombButton", "wait 1.1");
        Assert.True(enemy == null);
    }

    [Fact]
    public void JoystickTurnsAndDrivesTheTankAtTheEquippedSpeedUpToAWall()
    {
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickOnSelectMovementSpeed", "call UIHandler.ClickonBuybutton 1",
            "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickOnUpgradeBackButton");
        PlayLevel();
        for (int i = 0; i < 5; i++) Object.Destroy(Find("EnemyTank" + i));
        GameObject tank = Find("CompleteTank");
        // With the purchased speed of 12, one second of joystick up takes z from -42 to about -30.
        // The engine sound plays while moving.
        Run("wait 0.6", "call TankMovement.MoveWithJoyStick 0 1", "wait 1");
        Assert.InRange(tank.transform.position.z, -30.3f, -29.7f);
        Assert.True(Get<AudioSource>("CompleteTank").isPlaying);
        Run("call TankMovement.MoveWithJoyStick -1 0", "wait 1");
        // Pushing left turns the tank to face 270 degrees, toward -x. It stops against the wall at
        // x 0.5.
        Assert.InRange(tank.transform.eulerAngles.y, 269.9f, 270.1f);
        Assert.Equal(0.5f, tank.transform.position.x, 3);
        Run("call TankMovement.MoveWithJoyStick 0 0", "wait 0.1");
        // Releasing the joystick stops the engine sound and leaves the tank where it is.
        Assert.False(Get<AudioSource>("CompleteTank").isPlaying);
        Assert.Equal(0.5f, tank.transform.position.x, 3);
    }
}
