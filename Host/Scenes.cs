/*
 * Builds the game's two scenes in code. Register hands the engine the LevelScreen and GamePlay
 * builders under the scene names that Program loads. Small helpers make named GameObjects under
 * parents, add UI, collider and rigidbody components, and create art objects that carry only a
 * name. LevelScreen builds the data object, cameras, preview tank, level map and a canvas, and
 * wires all of them into UIHandler's fields. GamePlay builds the camera, player tank, projectile
 * and enemy prefabs and the HUD, and wires them into TextFileReader. Several lookups use child
 * indexes, so the order in which children are created matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tanks;
using Tanks.TankControllers;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using Assets.SimpleAndroidNotifications;

/// <summary>
/// The two scenes and their prefabs, built in code with the plainest objects that the scripts look
/// up, bind or find by name. Art is blank: sprites, meshes, textures and materials carry a name only.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("LevelScreen", LevelScreen);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's local transform at identity
    /// under its parent. Deactivation comes after parenting and touches only this object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (!active) go.SetActive(false);
        return go;
    }
    static Text Txt(string name, GameObject parent, string text = "")
    {
        // Text starts empty unless a value is given.
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    static Image Img(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }
    static Button Btn(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        // The Image is added before the Button, so every button has a graphic on the same object.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }
    /// <summary>
    /// ToList runs make once per index from 0 to n-1, in order and at once, so objects made inside
    /// are created in that order.
    /// </summary>
    static List<T> Many<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToList(); }
    static Sprite Art(string name) { return new Sprite { name = name }; }
    /// <summary>
    /// Always five sprites, for example "Tank0" to "Tank4"; Textures names its five the same way.
    /// </summary>
    static List<Sprite> Arts(string name) { return Many(5, i => Art(name + i)); }
    static List<Texture> Textures(string name) { return Many(5, i => new Texture { name = name + i }); }
    static List<int> Ints(params int[] values) { return values.ToList(); }
    /// <summary>
    /// Returns the same GameObject so it can be chained into Body or given a tag.
    /// </summary>
    static GameObject Box(GameObject go, bool trigger = false) { go.AddComponent<BoxCollider>().isTrigger = trigger; return go; }
    static Rigidbody Body(GameObject go, bool gravity = false)
    {
        Rigidbody r = go.AddComponent<Rigidbody>();
        // Gravity is off unless asked for; only the enemy missile turns it on.
        r.useGravity = gravity;
        return r;
    }
    // A shell prefab: a small solid body that rebounds off walls.
    static BulletMovement Shell(string name, string tag, GameObject explosion, GameObject wallExplosion)
    {
        GameObject go = Box(Obj(name));
        go.tag = tag;
        go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Body(go);
        // A bounciness of 1 keeps the full speed on each rebound.
        go.GetComponent<BoxCollider>().material.bounciness = 1;
        BulletMovement movement = go.AddComponent<BulletMovement>();
        movement.ExplosionEffect = explosion;
        // Enemy and robot shells pass null here, so only the player and defence shells carry a
        // wall explosion.
        movement.WallExplosionEffect = wallExplosion;
        Engine.Prefab(go);
        return movement;
    }
    // A message panel: child 0 holds the header text at its child 2.
    static Text Popup(GameObject screen)
    {
        GameObject panel = Obj("Panel", screen);
        Img("Background", panel);
        Img("Icon", panel);
        Txt("Header", panel);
        // Panel children are Background 0, Icon 1, Header 2 and Message 3; the Message text is
        // what gets returned.
        return Txt("Message", panel);
    }

    /// <summary>
    /// Every item kind gets five sprites and five ascending prices, and each array entry builds its
    /// own lists. In the fifty level entries every count uses integer math and level 1 overrides
    /// them all to 1. Index 7, which is level 8, gives Single 2+7%3=3, Double 7/5%3=1, Missile
    /// 7/10=0, Follow 7%2=1, Laser 7/25=0, CanonTower 1 because 7%4 is 3, and ScifiTurret 7/20=0.
    /// </summary>
    static void FillGlobal(Global g)
    {
        g.TankItemSprite = Arts("Tank");
        // The first tank costs 0, so one tank can always be had without coins.
        g.TankItemPrice = Ints(0, 500, 1500, 3000, 5000);
        g.BombItemSprite = Arts("Bomb");
        g.BombItemPrice = Ints(100, 200, 300, 400, 500);
        g.MissileItemSprite = Arts("Missile");
        g.MissileItemPrice = Ints(150, 250, 350, 450, 550);
        g.DefenceItemSprite = Arts("Defence");
        g.DefenceItemPrice = Ints(200, 300, 400, 500, 600);
        // Five entries, each with its own lists of five prices and five damage amounts.
        g.tankDamageItems = Many(5, i => new Global.TankDamageItem
        {
            TankDamageSprite = Arts("Damage"), TankDamageTexture = Textures("DamageTexture"),
            Price = Ints(0, 100, 200, 400, 800), DamageAmount = Ints(20, 30, 40, 50, 60)
        }).ToArray();
        g.extraWeapons = Many(5, i => new Global.ExtraWeapon
        {
            WeaponSprite = Arts("Weapon"), ExtraWeaponTexture = Textures("WeaponTexture"), Price = Ints(300, 600, 900, 1200, 1500)
        }).ToArray();
        g.helthItems = Many(5, i => new Global.HelthItems
        {
            HelthSprite = Arts("Health"), Price = Ints(0, 150, 300, 600, 1000), HelthAmount = Ints(100, 150, 200, 300, 400)
        }).ToArray();
        g.movementSpeedItems = Many(5, i => new Global.MovementSpeedItems
        {
            movementSprite = Arts("Speed"), MovementSpeedTexture = Textures("SpeedTexture"),
            Price = Ints(0, 100, 250, 500, 900), SpeedAmount = Ints(10, 12, 14, 16, 18)
        }).ToArray();
        // Level 1 holds one enemy of each kind, as Assets/StreamingAssets/Level1.txt does.
        g.levels = Many(50, i => new Global.Levels
        {
            SingleFireEnemy = i == 0 ? 1 : 2 + i % 3, DoubleFireEnemy = i == 0 ? 1 : i / 5 % 3, MissileFireEnemy = i == 0 ? 1 : i / 10,
            FollowFireEnemy = i == 0 ? 1 : i % 2, LaserFireEnemy = i == 0 ? 1 : i / 25, CanonTowerEnemy = i == 0 ? 1 : i % 4 == 3 ? 1 : 0,
            ScifiTurrentEnemy = i == 0 ? 1 : i / 20
        }).ToArray();
    }

    static void LevelScreen()
    {
        GameObject global = Obj("Global");
        // Tagged so scripts can find it by tag as well as by name.
        global.tag = "Global";
        FillGlobal(global.AddComponent<Global>());
        global.AddComponent<AudioSource>();
        global.AddComponent<CustomAchivement>();
        global.AddComponent<GoogleMobileAdsDemoScript>();
        global.AddComponent<NotificationExample>();

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        // The ScrollMap component is present but disabled in the menu scene.
        cam.AddComponent<ScrollMap>().enabled = false;
        // Raised to 15 and pulled back to z -80, looking down by 16 degrees.
        cam.transform.position = new Vector3(0, 15, -80);
        cam.transform.rotation = Quaternion.Euler(16, 0, 0);

        GameObject handle = Obj("CameraMovementHandle");
        CameraMovementHandle cmh = handle.AddComponent<CameraMovementHandle>();
        GameObject handleCamera = Obj("HandleCamera", handle);
        // The handle's child camera and that child's transform are the same object, used as both
        // MainCamera and Check_Rotation.
        cmh.MainCamera = handleCamera.AddComponent<Camera>();
        cmh.Check_Rotation = handleCamera.transform;

        GameObject audio = Obj("AudioManager");
        // The click sound plays from an AudioSource on the manager itself.
        audio.AddComponent<AudioManager>().ButtonClick = audio.AddComponent<AudioSource>();

        GameObject ads = Obj("Show_ofline_ads_landscap");
        ads.AddComponent<Show_ofline_ads_landscap>();
        // Three empty children sit at local x 0, 4 and 8, at height 2 and depth 10.
        for (int i = 0; i < 3; i++) Obj("GameObject (" + i + ")", ads).transform.localPosition = new Vector3(i * 4, 2, 10);

        // The preview tank: five bodies, each with its turret and extra-weapon part.
        GameObject support = Box(Obj("Support"));
        // The Support object also carries the BoxCollider from Box.
        support.AddComponent<TankRotater>();
        GameObject tank = Obj("Tank", support);
        string[] tankNames = { "SingleFireTank", "DoubleFireTank", "MissileFireTank", "FollowFireTank", "LaserFireTank" };
        List<GameObject> turrets = new List<GameObject>();
        foreach (string tankName in tankNames)
        {
            // Only the first body, SingleFireTank, starts active. Each body holds Turret, and
            // Turret holds ExtraWeapon.
            GameObject t = Obj(tankName, tank, tankName == tankNames[0]);
            t.AddComponent<Animator>();
            GameObject turret = Obj("Turret", t);
            turret.AddComponent<MeshRenderer>();
            // turrets keeps the same order as tankNames.
            turrets.Add(turret);
            GameObject weapon = Obj("ExtraWeapon", turret);
            weapon.AddComponent<MeshFilter>();
            weapon.AddComponent<MeshRenderer>();
        }
        // TankBody sits beside Tank under Support, so one body renderer serves all five turrets.
        GameObject body = Obj("TankBody", support);
        body.AddComponent<MeshRenderer>();

        GameObject map = Obj("LevelMap");
        List<GameObject> levelTanks = Many(50, i =>
        {
            GameObject level = Obj("LevelTank" + i, map);
            // Ten per row, 8 apart in x and 12 apart in z; index 23 goes to x 10+3*8=34 and z
            // -100+2*12=-76. Each has Part0 to Part3 and then an inactive Selected at child 4.
            level.transform.position = new Vector3(10 + i % 10 * 8, 0, -100 + i / 10 * 12);
            for (int c = 0; c < 4; c++) Obj("Part" + c, level);
            Obj("Selected", level, false);
            return level;
        });
        List<GameObject> starContainers = Many(50, i =>
        {
            GameObject stars = Obj("Stars" + i, map);
            // Each star container holds three SpriteRenderer children.
            for (int s = 0; s < 3; s++) Obj("Star" + s, stars).AddComponent<SpriteRenderer>();
            return stars;
        });

        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<AudioSource>();
        UIHandler ui = canvas.AddComponent<UIHandler>();
        ui.Tank = tank;
        // Tank and PreviewTank are the same object.
        ui.PreviewTank = tank;
        // Children 0 to 4 of tank are the five bodies, in tankNames order.
        ui.TankObjects = Many(5, i => tank.transform.GetChild(i).gameObject);
        ui.TankUpPart = turrets;
        ui.TankDownPart = body;
        ui.Support = support;
        ui.LevelTanks = levelTanks;
        ui.StarContainers = starContainers;
        ui.Arrow = Obj("Arrow");
        ui.Target = Obj("LaserTarget");
        ui.FireLight = Obj("FireLight");
        ui.FireLight.AddComponent<Animator>();
        // The muzzles are added after the bodies, as children 5 to 9, so they don't shift the
        // indexes TankObjects uses.
        ui.Muzzle = Many(5, i => Obj("Muzzle" + i, tank));
        ui.WorldLoadingScreen = Obj("WorldLoadingScreen", null, false);
        // The beam is made a prefab before its EffectSettings is added, using the object
        // Engine.Prefab returns.
        ui.LaserBeam = Engine.Prefab(Obj("FireBeam"));
        ui.LaserBeam.AddComponent<EffectSettings>();
        ui.MuzzleFlash = Engine.Prefab(Obj("MuzzleFlash1"));
        // Registered as a prefab but not kept in any field.
        Engine.Prefab(Obj("VideoPannel")).AddComponent<WatchVideoPannelController>();

        // The home screen: exactly three children of the canvas are active.
        ui.HomeScreen = Obj("HomeScreen", canvas);
        // LevelScreen and HomeScreen are one object.
        ui.LevelScreen = ui.HomeScreen;
        ui.NextButton = Btn("NextButton", ui.HomeScreen).gameObject;
        ui.PreviousButton = Btn("PreviousButton", ui.HomeScreen).gameObject;
        ui.Lock = Obj("Lock", ui.HomeScreen, false);
        // The unlock button and its coin text start hidden, and so does Lock.
        ui.UnlockButton = Btn("UnlockButton", ui.HomeScreen, false).gameObject;
        ui.CoinUnlocktext = Txt("CoinUnlockText", ui.UnlockButton);
        ui.SpinnerCount = Txt("SpinnerCount", ui.HomeScreen);
        ui.PlayScreen = Obj("PlayScreen", canvas);
        GameObject topBar = Obj("TopBar", canvas);
        ui.Coins = Obj("Coins", topBar);
        ui.CoinText = Txt("CoinText", ui.Coins);
        ui.Gems = Obj("Gems", topBar);
        ui.GemsText = Txt("GemsText", ui.Gems);

        ui.UpgradeScreen = Obj("UpgradeScreen", canvas, false);
        // The Animator stays on UpgradeScreen so the clips below can move its details panel.
        Animator upgradeAnimator = ui.UpgradeScreen.AddComponent<Animator>();
        ui.Barrier = Obj("Barrier", ui.UpgradeScreen, false);
        // Eight tabs, each with an inactive Highlight child.
        ui.TankFeturesItem = Many(8, i =>
        {
            GameObject tab = Btn("Tab" + i, ui.UpgradeScreen).gameObject;
            Obj("Highlight", tab, false);
            return tab;
        });
        ui.MainItems = Many(5, i =>
        {
            // An item's children are Icon 0, Frame 1 and BuyButton 2, and the buy button holds
            // Label 0 and CoinIcon 1; the GetChild(2) calls rely on that order.
            GameObject item = Btn("Item" + i, ui.UpgradeScreen).gameObject;
            Img("Icon", item);
            Obj("Frame", item);
            Btn("BuyButton", item);
            Txt("Label", item.transform.GetChild(2).gameObject);
            Obj("CoinIcon", item.transform.GetChild(2).gameObject);
            return item;
        });
        ui.ItemImages = Many(5, i => ui.MainItems[i].transform.GetChild(0).GetComponent<Image>());
        // Each price text is the Label inside the item's buy button.
        ui.ItemPrice = Many(5, i => ui.MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>());
        ui.ItemButton = Many(5, i => ui.MainItems[i].GetComponent<Button>());
        // The percentage text is added last, as child 3, after the index lookups above are done.
        ui.HelthPercentage = Many(5, i => Txt("HealthPercentage" + i, ui.MainItems[i]));
        // The details panel is off screen (x below -200) until the appear animation brings it in.
        ui.TankDetails = Obj("TankDetails", ui.UpgradeScreen);
        ui.TankDetails.transform.position = new Vector3(-500, 0, 0);
        // The appear clip sets the panel to the origin and the disappear clip puts it back at x
        // -500.
        upgradeAnimator.clips["MenuItemAppearAnimation"] = () => ui.TankDetails.transform.position = Vector3.zero;
        upgradeAnimator.clips["MenuItemDisappearAnimation"] = () => ui.TankDetails.transform.position = new Vector3(-500, 0, 0);
        Func<string, Text> bar = name =>
        {
            Text t = Txt(name, ui.TankDetails);
            // Each stat text holds ten Image segments as its children.
            for (int i = 0; i < 10; i++) Img("Segment" + i, t.gameObject);
            return t;
        };
        ui.TankFireDamageText = bar("Damage");
        ui.TankHelthText = bar("Health");
        ui.TankMovementSpeedText = bar("Speed");
        ui.WorldUpgradeScreen = Obj("WorldUpgradeScreen", canvas, false);

        ui.MapScreen = Obj("MapScreen", canvas, false);
        // MapShutter is hidden under the hidden MapScreen, and its Shutter child carries an
        // Animator and a hidden LockImage.
        ui.MapShutter = Obj("MapShutter", ui.MapScreen, false);
        ui.Shutter = Obj("Shutter", ui.MapShutter);
        ui.Shutter.AddComponent<Animator>();
        ui.LockImage = Obj("LockImage", ui.Shutter, false);
        string[] enemyKinds = { "Single", "Double", "Missile", "Follow", "Laser", "CanonTower", "ScifiTurret" };
        // Seven counters, in the same order as the enemy counts in FillGlobal's level entries;
        // each has its Number text at child 0.
        ui.NumbersOfEnemy = enemyKinds.Select(kind =>
        {
            GameObject count = Obj(kind + "Count", ui.Shutter);
            Txt("Number", count);
            return count;
        }).ToList();
        ui.Stars = Many(3, i => Img("Star" + i, ui.Shutter));
        ui.MapScreenLevelText = Txt("LevelNumber", ui.MapScreen);

        ui.MainShop = Obj("MainShop", canvas, false);
        ui.CoinShop = Obj("CoinShop", ui.MainShop);
        ui.GemsShop = Obj("GemsShop", ui.MainShop);
        ui.SuperOfferShop = Obj("SuperOfferShop", ui.MainShop);
        ui.Price_20Gems = Txt("Price20Gems", ui.GemsShop);
        ui.Price_50Gems = Txt("Price50Gems", ui.GemsShop);
        ui.Price_100Gems = Txt("Price100Gems", ui.GemsShop);
        ui.Price_250Gems = Txt("Price250Gems", ui.GemsShop);
        ui.Price_SuperOffer = Txt("PriceSuperOffer", ui.SuperOfferShop);
        // Four coin amounts and four gem amounts, ascending.
        ui.ShopCoin = Ints(100, 300, 700, 1500);
        ui.ShopGems = Ints(10, 25, 50, 100);

        ui.SettingScreen = Obj("SettingScreen", canvas, false);
        ui.SoundSwitch = Img("SoundSwitch", ui.SettingScreen).gameObject;
        ui.MusicSwitch = Img("MusicSwitch", ui.SettingScreen).gameObject;
        ui.SingleStickCheck = Obj("SingleStickCheck", ui.SettingScreen);
        ui.DoubleStickCheck = Obj("DoubleStickCheck", ui.SettingScreen);
        ui.SelectController = Btn("SelectController", ui.SettingScreen);
        // The panel starts hidden.
        ui.DissablePannel = Obj("DissablePannel", canvas, false);

        // The daily bonus screen serves both the 7-step bonus of UIHandler and the 8-day panel.
        ui.DailyBonusScreen = Obj("DailyBonusScreen", canvas, false);
        DailyBonusController daily = ui.DailyBonusScreen.AddComponent<DailyBonusController>();
        daily.RewardCollectButton = Btn("ClaimButton", ui.DailyBonusScreen);
        daily.RedButton = Art("RedButton");
        daily.GreenButton = Art("GreenButton");
        // Eight day buttons, Day1 to Day8, each with its added components disabled.
        daily.BonusButtons = Many(8, i =>
        {
            Image day = Img("Day" + (i + 1), ui.DailyBonusScreen);
            day.gameObject.AddComponent<UIShiny>().enabled = false;
            day.gameObject.AddComponent<Animator>().enabled = false;
            return day;
        });
        // Each timer text is a child of its day button, so TimerText[i] belongs to
        // BonusButtons[i].
        daily.TimerText = Many(8, i => Txt("Timer", daily.BonusButtons[i].gameObject));
        daily.DailyBonusCoinReward = Ints(50, 100, 150, 200, 250, 300, 400, 500);
        // Eight entries to match the eight days; days 1, 3, 5 and 7 (indexes 0, 2, 4, 6) give no
        // gems.
        daily.DailyBonusGemReward = Ints(0, 1, 0, 2, 0, 3, 0, 5);
        // Seven images, matching the seven BonusCoins and BonusGems entries below.
        ui.DailyBonusImages = Many(7, i => Img("Bonus" + i, ui.DailyBonusScreen));
        ui.TimerText = Txt("BonusTimer", ui.DailyBonusScreen);
        // The collect button is off until a bonus is ready.
        ui.CollectBonus = Btn("CollectBonus", ui.DailyBonusScreen);
        ui.CollectBonus.interactable = false;
        ui.DailyBonusMassageText = Txt("BonusMessage", ui.DailyBonusScreen);
        ui.playerInfo = new PlayerInfo
        {
            DailyBonusInterval = 1440,
            BonusCoins = Ints(50, 75, 100, 150, 200, 300, 500), BonusGems = Ints(1, 2, 3, 5, 8, 10, 15)
        };

        ui.WarningPopup = Obj("WarningPopup", canvas, false);
        // The warning text is the Message child of the popup panel.
        ui.MassageText = Popup(ui.WarningPopup);
        ui.RateAppPannel = Obj("RateAppPannel", canvas, false);
        ui.CanvasLoadingScreen = Obj("CanvasLoadingScreen", canvas, false);
        ui.LoadingImage = Img("LoadingBar", ui.CanvasLoadingScreen);
        ui.CustomAchivementScreen = Obj("AchievementScreen", canvas, false);
        // The achievement screen's controller gets its collect-all button here.
        ui.CustomAchivementScreen.AddComponent<AchivementController>().CollectAllRewardButton = Btn("CollectAllButton", ui.CustomAchivementScreen);

        ui.NormalItemImage = Art("NormalItem");
        ui.NormalButton = Art("NormalButton");
        ui.EquippiedImage = Art("EquippedItem");
        ui.EquippedButton = Art("EquippedButton");
        ui.GreenSprite = Art("Green");
        ui.RedSprite = Art("Red");
        ui.SwitchOn = Art("SwitchOn");
        ui.SwitchOff = Art("SwitchOff");
        ui.GoldenSprite = Art("GoldenStar");
        ui.SilverSprite = Art("SilverStar");
        ui.ExtraWeaponMesh = Many(5, i => new Mesh { name = "Weapon" + i });
        // The names join each tank name to a suffix, for example "SingleFireTankExtraWeaponAnim"
        // and "SingleFireTankAnim", in tankNames order.
        ui.ExtraWeaponAnim = Many(5, i => tankNames[i] + "ExtraWeaponAnim");
        ui.TankAnimNames = tankNames.Select(n => n + "Anim").ToList();
    }

    // An enemy tank: the turret at child 0 holds the spawn point, the laser points and the
    // double barrel markers S1, E1, S2, E2 at children 3 to 6.
    static GameObject EnemyTank(string name, AIPLayerMovement.FireType type, GameObject shell, GameObject missile, GameObject laser, GameObject explosion)
    {
        // The tank's children are Turret 0, Center 1, Dir 2, HealthBar 3 and Wreck 4, in that
        // order.
        GameObject tank = Box(Obj(name));
        tank.tag = "Enemy";
        Body(tank);
        AIPLayerMovement ai = tank.AddComponent<AIPLayerMovement>();
        ai.Fire_Type = type;
        GameObject turret = Obj("Turret", tank);
        ai.Tank_UpPart = turret;
        // The turret's children are SpawnPoint 0, LaserPoint 1 and LaserTarget 2, then the markers
        // below.
        ai.BulletSpawnPoint = Obj("SpawnPoint", turret).transform;
        ai.BulletSpawnPoint.localPosition = new Vector3(0, 0, 1.2f);
        ai.LasetTransform = Obj("LaserPoint", turret).transform;
        ai.LasetTransform.localPosition = new Vector3(0, 0, 1.2f);
        ai.LaserDirTarget = Obj("LaserTarget", turret);
        ai.LaserDirTarget.transform.localPosition = new Vector3(0, 0, 10);
        float[] markers = { -0.3f, 0.3f };
        // The loop adds S then E for x -0.3 and then for 0.3, giving S, E, S, E at children 3 to
        // 6.
        foreach (float x in markers)
        {
            Obj("S", turret).transform.localPosition = new Vector3(x, 0, 0.2f);
            Obj("E", turret).transform.localPosition = new Vector3(x, 0, 1.2f);
        }
        ai.Center = Obj("Center", tank).transform;
        ai.Dir = Obj("Dir", tank).transform;
        ai.Dir.localPosition = new Vector3(0, 0, 2);
        // C1 and V1 are the same transforms as Center and Dir.
        ai.C1 = ai.Center;
        ai.V1 = ai.Dir;
        ai.HelthBar = Obj("HealthBar", tank).AddComponent<Slider>();
        ai.Helthimage = Img("HealthFill", ai.HelthBar.gameObject);
        ai.BulletFire = tank.AddComponent<AudioSource>();
        ai.Tank_Destroy = Obj("Wreck", tank);
        ai.Tank_Destroy.AddComponent<AudioSource>();
        // Its destroy sound component starts disabled.
        ai.Tank_Destroy.AddComponent<PlayDestroyAudio>().enabled = false;
        ai.SingleFireBullet = shell;
        ai.Missile = missile;
        ai.LaserBeam = laser;
        // GamePlay passes the TankExplosion wreck prefab in here as explosion.
        ai.ExplosionEffects = new List<GameObject> { explosion };
        return Engine.Prefab(tank);
    }

    static void GamePlay()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        // An orthographic camera; CameraMovement follows the player tank set below.
        cam.AddComponent<Camera>().orthographic = true;
        CameraMovement follow = cam.AddComponent<CameraMovement>();
        cam.AddComponent<ScrollMap>().enabled = false;

        // Two empty objects known only by their names.
        Obj("pasted__group");
        Obj("Levels");
        GameObject ground = Obj("Ground");
        ground.tag = "Ground";
        ground.transform.position = new Vector3(24, -0.5f, -24);
        // Its collider reaches well beyond the arena, so the camera's view ray and a tap meet the ground;
        // it is thin, so the taller ground of later levels stays below the tanks.
        ground.AddComponent<BoxCollider>().size = new Vector3(20, 0.1f, 20);

        // The player's tank, shown when the map view is skipped.
        GameObject player = Box(Obj("CompleteTank", null, false));
        player.tag = "Player";
        Body(player);
        // The movement sound plays from an AudioSource on the player itself.
        player.AddComponent<TankMovement>().m_MovementAudio = player.AddComponent<AudioSource>();
        player.AddComponent<TankHealth>();
        FireBullet gun = player.AddComponent<FireBullet>();
        // The player's children are TankUpPart 0, Muzzle 1 and TankDownPart 2.
        GameObject up = Obj("TankUpPart", player);
        up.AddComponent<MeshFilter>();
        up.AddComponent<MeshRenderer>();
        Obj("Barrel", up);
        gun.BulletSpawnPoint = Obj("Muzzle", player).transform;
        gun.BulletSpawnPoint.localPosition = new Vector3(0, 0, 1.2f);
        GameObject down = Obj("TankDownPart", player);
        down.AddComponent<MeshRenderer>();
        follow.PlayerTank = player;

        GameObject explosion = Obj("ShellExplosion");
        Engine.Prefab(explosion);
        GameObject wallExplosion = Engine.Prefab(Obj("WallExplosion"));
        GameObject wreck = Obj("TankExplosion");
        // The wreck holds Wreck, then Pieces with Turret and Body inside it.
        wreck.AddComponent<AITank>();
        GameObject pieces = Obj("Pieces", Obj("Wreck", wreck));
        Obj("Turret", pieces);
        Obj("Body", pieces);
        Engine.Prefab(wreck);

        // The enemy shell has no wall explosion.
        GameObject shell = Shell("CompleteEnemyShell", "EnemyBullet", explosion, null).gameObject;
        // The missile is scaled down to a fifth, which its launch speed makes up for.
        GameObject missile = Box(Obj("EnemyMissile"));
        missile.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        // Unlike the shells, the missile falls under gravity and is launched at 45 degrees.
        Body(missile, true);
        BulletMovement missileMovement = missile.AddComponent<BulletMovement>();
        missileMovement.MissileFire = true;
        missileMovement._angle = 45;
        missileMovement.HitCapability = 1;
        missileMovement.ExplosionEffect = explosion;
        missileMovement.WallExplosionEffect = wallExplosion;
        missile.AddComponent<Launcher>();
        Engine.Prefab(missile);
        GameObject laser = Obj("LaserBeam");
        laser.AddComponent<EffectSettings>();
        Engine.Prefab(laser);

        BulletMovement playerShell = Shell("PlayerShell", "Bullet", explosion, wallExplosion);
        // The player shell has a HitCapability of 2 and the missile 1; the other shells keep the
        // default.
        playerShell.HitCapability = 2;
        GameObject robotShell = Shell("RobotShell", "EnemyBullet", explosion, null).gameObject;
        BulletMovement defenceShell = Shell("DefenceShell", "Bullet", explosion, wallExplosion);
        defenceShell.Damage = 50;
        // A trigger collider, so things pass through it, 6 wide and 2 high.
        GameObject bomb = Box(Obj("Bomb"), true);
        bomb.transform.localScale = new Vector3(6, 2, 6);
        BombBehavier bombBehavier = bomb.AddComponent<BombBehavier>();
        bombBehavier.Damage = 100;
        bombBehavier.ExplosionEffect = new List<GameObject> { explosion };
        Engine.Prefab(bomb);
        gun.PlayerShell = playerShell.gameObject;
        // The player's gun fires its own shell and drops the bomb prefab.
        gun.Bomb = bomb;

        // The reader stays active while it hides the HUD and loads the next scene.
        GameObject manager = Obj("LevelManager");
        manager.AddComponent<AudioSource>();
        TextFileReader reader = manager.AddComponent<TextFileReader>();
        GameObject hud = Obj("HUDCanvas");
        // A new PlayerInfo with default values, unlike the menu's, which sets the bonus lists.
        reader.playerInfo = new PlayerInfo();
        reader.PlayerTank = player;
        reader.TankUpPart = up;
        reader.TankDownPart = down;
        reader.Ground = ground;
        reader.Fog = Obj("Fog");
        reader.ElectricLight = Obj("Light").AddComponent<Light>();
        // Two backgrounds, each with a MeshRenderer.
        reader.BackGrounds = Many(2, i =>
        {
            GameObject background = Obj("Background" + i);
            background.AddComponent<MeshRenderer>();
            return background;
        });
        // Five wall materials, five background materials, five tank meshes and five textures.
        reader.ThemeWallMaterial = Many(5, i => new Material { name = "WallTheme" + i });
        reader.ThemeBackgroundMaterial = Many(5, i => new Material { name = "BackgroundTheme" + i });
        reader.TankType = Many(5, i => new Mesh { name = "TankType" + i });
        reader.TankTextures = Textures("TankTexture");
        // Under TankUpPart, Barrel is child 0, the hidden weapons are children 1 to 5 and Top is
        // child 6.
        reader.ExtraWeapon = Many(5, i => Obj("ExtraWeapon" + i, up, false));
        reader.Top = Obj("Top", up, false);
        reader.LoadingScreenWorld = Obj("LoadingScreenWorld", null, false);
        reader.Boundry = Obj("Boundry", null, false);

        reader.Plane = Engine.Prefab(Obj("Plane"));
        reader.Plane.AddComponent<MeshRenderer>();
        reader.Cube = Box(Obj("Cube"));
        reader.Cube.tag = "Wall";
        reader.Cube.AddComponent<MeshRenderer>();
        Engine.Prefab(reader.Cube);
        reader.BreakableCube = Box(Obj("BreakableCube"));
        // Both cube kinds carry the Wall tag, but only the plain Cube has a MeshRenderer.
        reader.BreakableCube.tag = "Wall";
        Engine.Prefab(reader.BreakableCube);
        // The five enemy prefabs share the same shell, missile, laser and wreck; they differ only
        // in name and fire type.
        reader.Single_Fire_Enemy = EnemyTank("EnemySingleFire", AIPLayerMovement.FireType.Single, shell, missile, laser, wreck);
        reader.Double_Fire_Enemy = EnemyTank("EnemyDoubleFire", AIPLayerMovement.FireType.Double, shell, missile, laser, wreck);
        reader.Missile_Fire_Enemy = EnemyTank("EnemyMissileFire", AIPLayerMovement.FireType.Missile, shell, missile, laser, wreck);
        reader.Follow_Fire_Enemy = EnemyTank("EnemyFollowFire", AIPLayerMovement.FireType.Follow, shell, missile, laser, wreck);
        reader.Laser_Fire_Enemy = EnemyTank("EnemyLaserFire", AIPLayerMovement.FireType.Laser, shell, missile, laser, wreck);
        reader.Canon_Tower = Box(Obj("CanonTower"));
        reader.Canon_Tower.tag = "Enemy";
        reader.Canon_Tower.transform.localScale = new Vector3(2, 2, 2);
        HundleRobotEnemy tower = reader.Canon_Tower.AddComponent<HundleRobotEnemy>();
        tower.RobotShell = robotShell;
        tower.BulletSpawnPoint = Obj("SpawnPoint", reader.Canon_Tower).transform;
        // The tower's scale of 2 doubles this offset, which puts the spawn point 1.6 units ahead
        // in world space.
        tower.BulletSpawnPoint.localPosition = new Vector3(0, 0, 0.8f);
        Engine.Prefab(reader.Canon_Tower);
        reader.Simple_Turrent = Box(Obj("ScifiTurret"));
        reader.Simple_Turrent.tag = "Enemy";
        HundleRobotEnemy turret = reader.Simple_Turrent.AddComponent<HundleRobotEnemy>();
        // Only the turret sets Helth and Damage; the tower keeps the component's defaults.
        turret.Helth = 100;
        turret.Damage = 10;
        turret.RobotShell = robotShell;
        turret.BulletSpawnPoint = Obj("SpawnPoint", reader.Simple_Turrent).transform;
        turret.BulletSpawnPoint.localPosition = new Vector3(0, 0, 1.2f);
        Engine.Prefab(reader.Simple_Turrent);
        reader.AllDefence = Many(5, i =>
        {
            GameObject defence = Box(Obj("Defence" + i));
            // The 1.5 by 6 by 1.5 scale stretches the spawn offset below to 0.6 up and 1.2 ahead
            // in world space.
            defence.transform.localScale = new Vector3(1.5f, 6, 1.5f);
            HandleDefence handle = defence.AddComponent<HandleDefence>();
            handle.Shell = defenceShell.gameObject;
            handle.BulletSpawnPoint = Obj("SpawnPoint", defence).transform;
            handle.BulletSpawnPoint.localPosition = new Vector3(0, 0.1f, 0.8f);
            return Engine.Prefab(defence);
        });

        // At the start the map view is hidden and the game view is shown.
        reader.MapView = Obj("MapView", hud, false);
        reader.GameView = Obj("GameView", hud);
        reader.TotalTank = Txt("TotalTank", reader.GameView);
        reader.RemainingTank = Txt("RemainingTank", reader.GameView);
        reader.TotalBomb = Txt("TotalBomb", reader.GameView);
        reader.TotAlMissile = Txt("TotalMissile", reader.GameView);
        reader.TotalBullet = Txt("TotalBullet", reader.GameView);
        reader.WeastBullet = Txt("WastedBullet", reader.GameView);
        // The joystick, bomb and missile controls start hidden.
        reader.DoubleJoyStick = Obj("DoubleJoyStick", reader.GameView, false);
        reader.BombButton = Obj("BombButton", reader.GameView, false);
        reader.MissileButton = Obj("MissileButton", reader.GameView, false);
        reader.GameOverPannel = Obj("GameOverPannel", hud, false);
        reader.PlayerAlert = Txt("PlayerAlert", hud);
        // Three loss messages.
        reader.Messages = new List<string> { "Your tank is destroyed.", "Mission failed.", "The enemy won this time." };
        reader.NextGamePannel = Obj("NextGamePannel", hud, false);
        reader.NextGamePannel.AddComponent<AudioSource>();
        // Three stars, each with its added component disabled, and three hidden glow rings beside
        // them.
        reader.Stars = Many(3, i =>
        {
            Image star = Img("Star" + i, reader.NextGamePannel);
            star.gameObject.AddComponent<UIShiny>().enabled = false;
            return star;
        });
        reader.GlowRing = Many(3, i => Obj("GlowRing" + i, reader.NextGamePannel, false).AddComponent<Image>());
        reader.Win_Obj2 = Txt("WinObjective2", reader.NextGamePannel);
        // Two objective check images on the next-game panel.
        reader.Objectives = Many(2, i => Img("ObjectiveCheck" + i, reader.NextGamePannel));
        reader.GoldStar = Art("GoldStar");
        reader.GreenCheck = Art("GreenCheck");
        reader.PausePannel = Obj("PausePannel", hud, false);
        reader.PausePannel.AddComponent<Animator>();
        reader.MusicSwitch = Img("MusicSwitch", reader.PausePannel).gameObject;
        reader.SoundSwitch = Img("SoundSwitch", reader.PausePannel).gameObject;
        // Both controller checks start hidden in the pause panel.
        reader.SingleStickControllerCheck = Obj("SingleStickCheck", reader.PausePannel, false);
        reader.DoubleStickControllerCheck = Obj("DoubleStickCheck", reader.PausePannel, false);
        reader.SwitchOn = Art("SwitchOn");
        reader.SwitchOff = Art("SwitchOff");
        reader.MassageScreen = Obj("MassageScreen", hud, false);
        // The message text is the Message child of the popup panel.
        reader.MassageText = Popup(reader.MassageScreen);
        reader.PutDefenceScreen = Obj("PutDefenceScreen", hud, false);
        reader.LoadingScreenCanvas = Obj("LoadingScreenCanvas", hud, false);
        reader.LoadingImage = Img("LoadingBar", reader.LoadingScreenCanvas);
        reader.IntroductionScreen = Obj("IntroductionScreen", hud, false);
        reader.Objectivescreen = Obj("Objectivescreen", hud, false);
        reader.Objective2 = Txt("Objective2", reader.Objectivescreen);
        // The reload panel starts active under the HUD.
        reader.SceneReloadPannel = Obj("SceneReloadPannel", hud);
    }
}
