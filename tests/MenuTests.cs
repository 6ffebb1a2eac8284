/*
 * Drives the LevelScreen menu end to end by passing script strings to Run: "call" a method with an
 * optional argument, "wait" seconds, load a "scene", press a "key", "tilt" or "drag". It also
 * writes directly to G, UI and PlayerPrefs, then asserts on texts, active objects, sprite names
 * and saved values. Program.Start is called partway through several facts so that the asserts
 * after it show what was read back from saved data rather than what stayed in memory. Order
 * matters inside a fact: waits must pass before rotation, timers or scene loads react, and later
 * coin asserts depend on balances left by earlier purchases.
 */
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's jobs (scene LevelScreen), one test each, with the mistakes their code refuses.</summary>
public class MenuTests : World
{
    /// <summary>
    /// Returns the price label texts of the upgrade rows in row order, so a whole tab can be
    /// compared with one array.
    /// </summary>
    static string[] Labels() { return UIHandler.Instance.ItemPrice.Select(t => t.text).ToArray(); }
    /// <summary>
    /// Reads the sprite name of child i of the object found by the name in bar. A Green or Red
    /// result shows whether that segment of a stat bar is filled.
    /// </summary>
    static string Segment(string bar, int i) { return Get<Text>(bar).transform.GetChild(i).GetComponent<Image>().sprite.name; }

    [Fact]
    public void FirstLaunchGrantsTheStarterItemsAndTheReminderOnce()
    {
        // Only tank 0 starts bought and equipped, and only level 0 starts unlocked. Tier 0 of each
        // of the five upgrade entries for damage, speed and health starts equipped.
        Assert.True(G.TankItemPurchesed[0] && G.TankItemEquipped[0]);
        Assert.False(G.levels[0].Lock);
        for (int i = 0; i < 5; i++)
            Assert.True(G.tankDamageItems[i].Equipped[0] && G.movementSpeedItems[i].Equipped[0] && G.helthItems[i].Equipped[0]);
        // Starting balance of 500; later coin asserts in other facts are traced from this figure.
        Assert.Equal(500, G.TotalCoins);
        Assert.NotNull(PlayerPrefs.GetString("DailyBonusStartTime", null));
        // Exactly one reminder is queued on first launch, one day ahead.
        Assert.Contains("in 1.00:00:00: Tanks", Assert.Single(NotificationManager.Scheduled));

        // The starter tier is unequipped and saved, so the restart below can show whether the
        // starter grant runs a second time.
        G.tankDamageItems[0].Equipped[0] = false;
        G.SetTankDamageEquippedItem(0, 0);
        NotificationManager.Scheduled.Clear();
        // After this second start the tier stays unequipped and no reminder is queued. The starter
        // items and the reminder are therefore granted once, not on every launch.
        Program.Start();
        Assert.False(G.tankDamageItems[0].Equipped[0]);
        Assert.Empty(NotificationManager.Scheduled);
        // The dependency check's continuation stores the status from another thread.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => PlayerPrefs.GetInt("FireBaseSetup", 0) == 1, 5000));
    }

    [Fact]
    public void ProgressIsReadBackAfterARestartAndAReloadedSceneKeepsOneGlobal()
    {
        // Coins and gems are set in memory only. The purchase below then has to persist the
        // balance for it to survive Program.Start.
        G.TotalCoins = 1234;
        G.TotalGems = 7;
        // Settings then music toggles music off, and buying damage tier 1 costs 100, so 1234
        // becomes 1134 after the restart.
        Run("call UIHandler.ClickOnSettingButton", "call UIHandler.ClickOnMusic", "call UIHandler.ClickOnUpgreadButton",
            "call UIHandler.ClickOnTankDamageSelectionTab", "call UIHandler.ClickonBuybutton 1");
        G.levels[0].Star = 2;
        // The star count must be saved explicitly through SetLevelStarData; setting the field
        // alone is not shown to persist.
        G.SetLevelStarData(0);
        Program.Start();
        Assert.Equal("1134", TextOf("CoinText"));
        Assert.Equal("7", TextOf("GemsText"));
        Assert.True(G.tankDamageItems[0].Purchesed[1]);
        Assert.False(G.Music);
        Assert.Equal(2, G.levels[0].Star);

        // Reloading the menu scene must not leave a second object tagged Global. The instance seen
        // through G must also stay the same one.
        Global first = G;
        Run("scene LevelScreen", "wait 0.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Global"));
        Assert.Same(first, G);
    }

    [Fact]
    public void MenuStartShowsTotalsSettingsThePreviewFiringAndTheBars()
    {
        // A short wait lets the menu start-up run before its texts and animations are read.
        Run("wait 0.2");
        Assert.Equal("500", TextOf("CoinText"));
        Assert.Equal("0", TextOf("GemsText"));
        Assert.Equal("SwitchOn", Get<Image>("SoundSwitch").sprite.name);
        Assert.True(Active("SingleStickCheck"));
        Assert.False(Active("DoubleStickCheck"));
        Assert.Equal("SingleFireTankAnim", Get<Animator>("SingleFireTank").state);
        Assert.Contains(Engine.objects, o => o.name == "MuzzleFlash1(Clone)");
        // With damage tier 0 equipped, segment 1 of the Damage bar is filled and segment 2 is not.
        Assert.Equal("Green", Segment("Damage", 1));
        Assert.Equal("Red", Segment("Damage", 2));
        // One spin is available at start, which the daily bonus claim later raises to 2.
        Assert.Equal("1", TextOf("SpinnerCount"));
        Assert.False(Active("AchievementScreen"));
    }

    [Fact]
    public void MenuStartFiresTheLaserForTankFourAndStarsEarnATierOfferedOnTheNextEntry()
    {
        // Three stars on each of levels 0 to 3 gives 12 stars, and tank 4 is equipped in place of
        // tank 0 before the restart.
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("Star" + i, 3);
        PlayerPrefs.SetInt("TankItemEquipped0", 0);
        PlayerPrefs.SetInt("TankItemEquipped4", 1);
        Program.Start();
        Run("wait 0.2");
        Assert.Equal("LaserTarget", Find("FireBeam(Clone)").GetComponent<EffectSettings>().Target.name);
        // The star achievement is not raised during the first entry. It only shows after the menu
        // scene is entered again and 1.2 seconds pass.
        Assert.Equal(0, PlayerPrefs.GetInt("StarCompleteAchivement", -1));
        Assert.False(Active("AchievementScreen"));
        Run("scene LevelScreen", "wait 1.2");
        Assert.True(Active("AchievementScreen"));
    }

    [Fact]
    public void BrowsingTanksWrapsShowsTheLockAndPriceAndReenablesRotation()
    {
        // The initial wait lets the menu settle, then Next moves from tank 0 to tank 1, which is
        // not bought yet.
        Run("wait 2", "call UIHandler.ClickOnNextButton");
        Assert.Equal(1, UI.currentSelectedTank);
        Assert.True(Active("Lock") && Active("UnlockButton"));
        Assert.Equal("500", TextOf("CoinUnlockText"));
        Assert.Equal(Global.PlayerType.DoubleFire, G.Player_Type);
        // Rotation and the Next button stay disabled while the switch runs. Another 1.6 seconds is
        // enough for both to come back.
        Assert.False(Get<TankRotater>("Support").AllowToRotate);
        Assert.False(Get<Button>("NextButton").interactable);
        Run("wait 1.6");
        Assert.True(Get<TankRotater>("Support").AllowToRotate);
        Assert.True(Get<Button>("NextButton").interactable);
        // Two Previous clicks go from 1 to 0 and then wrap to 4. Only the laser preview is active
        // for that index.
        Run("call UIHandler.ClickOnPreviousButton", "call UIHandler.ClickOnPreviousButton");
        Assert.Equal(4, UI.currentSelectedTank);
        Assert.Equal(Global.PlayerType.LaserFire, G.Player_Type);
        Assert.True(Active("LaserFireTank"));
        Assert.False(Active("SingleFireTank"));
    }

    [Fact]
    public void UnlockingATankPaysAndRaisesTheUnlockAchievement()
    {
        // With 1000 coins the 500 price of tank 1 leaves 500, shown in the coin text.
        G.TotalCoins = 1000;
        Run("call UIHandler.ClickOnNextButton", "call UIHandler.ClickOnUnlockTank");
        Assert.True(G.TankItemPurchesed[1]);
        Assert.Equal("500", TextOf("CoinText"));
        // Unlocking records which tank was unlocked and flags the unlock reward as available for
        // the achievement screen.
        Assert.Equal(1, CustomAchivement.Instance.TankUnlockRewardindex);
        Assert.True(CustomAchivement.Instance.TankUnlockRewardAvailable);
        Assert.False(Active("Lock"));
    }

    [Fact]
    public void UnlockIsRefusedWithoutThePreviousTankOrWithoutMoreCoinsThanThePrice()
    {
        // Plenty of coins, yet tank 2 is refused because tank 1 is not bought. The order check
        // therefore comes before the balance check.
        G.TotalCoins = 100000;
        Run("call UIHandler.ClickOnNextButton", "call UIHandler.ClickOnNextButton", "call UIHandler.ClickOnUnlockTank");
        Assert.False(G.TankItemPurchesed[2]);
        Assert.Equal("Please purchase the previous tank.", TextOf("Message"));
        // A balance exactly equal to the 500 price is refused and opens the coin shop, so the
        // balance must exceed the price.
        G.TotalCoins = 500;
        Run("call UIHandler.ClickOnPreviousButton", "call UIHandler.ClickOnUnlockTank");
        Assert.False(G.TankItemPurchesed[1]);
        Assert.True(Active("MainShop") && Active("CoinShop"));
    }

    [Fact]
    public void UpgradeTabsListPricesAndEquipStates()
    {
        Run("call UIHandler.ClickOnUpgreadButton");
        Assert.True(Active("UpgradeScreen"));
        Assert.False(Active("HomeScreen"));
        // Opening upgrades shows the tank tab first, with tank 0 equipped and the tank prices
        // after it.
        Assert.Equal(new[] { "EQUIPPED", "500", "1500", "3000", "5000" }, Labels());
        Run("call UIHandler.ClickOnTankDamageSelectionTab");
        Assert.Equal(new[] { "EQUIPPED", "100", "200", "400", "800" }, Labels());
        Run("call UIHandler.ClickONSelectHelth");
        // The health tab shows percentages for its five tiers, and the buy button of row 1 is
        // disabled.
        Assert.Equal(new[] { "25%", "37%", "50%", "75%", "100%" }, UI.HelthPercentage.Select(t => t.text));
        Assert.False(UI.ItemButton[1].enabled);
        Run("call UIHandler.ClickOnSelectMovementSpeed");
        // Leaving the health tab clears the percentage texts, so they must not leak into other
        // tabs.
        Assert.Equal("", UI.HelthPercentage[0].text);
        Assert.Equal(new[] { "EQUIPPED", "100", "250", "500", "900" }, Labels());
        Run("call UIHandler.ClickOnSelectExtraWeapon");
        // No tier of extra weapon or bomb is equipped at start, so every row shows a price.
        Assert.Equal(new[] { "300", "600", "900", "1200", "1500" }, Labels());
        Run("call UIHandler.ClickOnSelectBomb");
        Assert.Equal(new[] { "100", "200", "300", "400", "500" }, Labels());
        Run("call UIHandler.ClickOnSelectMissile");
        Assert.Equal("150", UI.ItemPrice[0].text);
        Run("call UIHandler.ClickOnSelectDefence");
        Assert.Equal("200", UI.ItemPrice[0].text);
        Assert.True(Active("Barrier"));
    }

    [Fact]
    public void ExtraWeaponIsRefusedForTankTwoAndTankTwoForcesTheSingleStick()
    {
        G.TotalCoins = 100000;
        G.PlayerController = Global.Controller.DoubleJoyStickFire;
        // Buying tank 2 on the tank tab fails first because tank 1 is not owned.
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickonBuybutton 2");
        Assert.Equal("Please Purchase The Previous Item First", TextOf("Message"));
        // Tank 1 is bought, then tank 2 is bought and a second click equips it. Equipping tank 2
        // unequips tank 0.
        Run("call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickonBuybutton 2", "call UIHandler.ClickonBuybutton 2");
        Assert.True(G.TankItemEquipped[2]);
        Assert.False(G.TankItemEquipped[0]);
        // Equipping tank 2 switches the saved double-stick controller back to single stick.
        Assert.Equal(Global.Controller.SingleJoyStickFire, G.PlayerController);
        Run("call UIHandler.ClickOnSelectExtraWeapon");
        Assert.Equal("You Can Not Set Extra Weapon To This Tank.", TextOf("Message"));
        // The extra-weapon tab is refused for tank 2, and the current item index stays 0.
        Assert.Equal(0, UI.current_Item_no);
    }

    [Fact]
    public void BuyingFollowsTierOrderThenEquipsAndUpdatesThePreview()
    {
        // Tier 2 cannot be bought before tier 1. The refusal leaves the purchase flag unset.
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickOnTankDamageSelectionTab", "call UIHandler.ClickonBuybutton 2");
        Assert.Equal("Please Purchase The Previous Item First", TextOf("Message"));
        Assert.False(G.tankDamageItems[0].Purchesed[2]);
        Run("call UIHandler.ClickonBuybutton 1");
        // Tier 1 costs 100, so 500 becomes 400. The first click only buys; the label then offers
        // EQUIPE.
        Assert.Equal(400, G.TotalCoins);
        Assert.Equal("EQUIPE", UI.ItemPrice[1].text);
        // The second click equips tier 1, unequips tier 0, fills segment 3 of the Damage bar and
        // swaps the tank texture.
        Run("call UIHandler.ClickonBuybutton 1");
        Assert.True(G.tankDamageItems[0].Equipped[1]);
        Assert.False(G.tankDamageItems[0].Equipped[0]);
        Assert.Equal("EQUIPPED", UI.ItemPrice[1].text);
        Assert.Equal("Green", Segment("Damage", 3));
        Assert.Equal("DamageTexture1", UI.TankUpPart[0].GetComponent<MeshRenderer>().materials[0].mainTexture.name);

        // Extra weapon tier 0 costs 300, so 400 becomes 100. Equipping it changes the weapon mesh
        // and the preview animation.
        Run("call UIHandler.ClickOnSelectExtraWeapon", "call UIHandler.ClickonBuybutton 0", "call UIHandler.ClickonBuybutton 0");
        Assert.Equal("Weapon0", UI.Tank.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh.name);
        Assert.Equal("SingleFireTankExtraWeaponAnim", Get<Animator>("SingleFireTank").state);

        // Bomb tier 0 costs 100, bringing the balance from 100 to exactly 0.
        Run("call UIHandler.ClickOnSelectBomb", "call UIHandler.ClickonBuybutton 0", "call UIHandler.ClickonBuybutton 0");
        Assert.True(G.BombItemEquipped[0] && G.Bomb);
        Assert.Equal("0", TextOf("CoinText"));
        // With no coins, tier 4 is neither bought nor an order error. The coin shop opens instead.
        Run("call UIHandler.ClickonBuybutton 4");
        Assert.False(G.BombItemPurchesed[4]);
        Assert.True(Active("CoinShop"));

        // The health tier equipped is kept over a restart, and the rows' buy buttons stay usable.
        G.TotalCoins = 150;
        // The shop is closed before switching tabs, then health tier 1 is bought and equipped from
        // the 150 coins set just above.
        Run("call UIHandler.HideShop", "call UIHandler.ClickONSelectHelth", "call UIHandler.ClickonBuybutton 1", "call UIHandler.ClickonBuybutton 1");
        Assert.True(UI.MainItems[1].transform.GetChild(2).GetComponent<Button>().enabled);
        // After the restart, the health rows show tier 0 as EQUIPE and tier 1 as EQUIPPED, so the
        // equipped tier was read back.
        Program.Start();
        Run("call UIHandler.ClickOnUpgreadButton", "call UIHandler.ClickONSelectHelth");
        Assert.Equal(new[] { "EQUIPE", "EQUIPPED" }, Labels().Take(2));
    }

    [Fact]
    public void ShopsOpenAndCoinsAreBoughtWithGems()
    {
        // Each shop opener activates its own panel and deactivates the other shop panels under
        // MainShop.
        Run("call UIHandler.OpenCoinShop");
        Assert.True(Active("MainShop") && Active("CoinShop"));
        Assert.False(Active("GemsShop"));
        Run("call UIHandler.OpenGemsShop");
        Assert.True(Active("GemsShop"));
        Assert.False(Active("CoinShop"));
        Run("call UIHandler.ClickOnSuperOffer");
        Assert.True(Active("SuperOfferShop"));
        Assert.False(Active("GemsShop"));
        // Price20Gems reads 0 after the price update, and HideShop closes MainShop together with
        // the super offer panel.
        Run("call UIHandler.UpdateGemsPrice", "call UIHandler.HideShop");
        Assert.Equal("0", TextOf("Price20Gems"));
        Assert.False(Active("MainShop") || Active("SuperOfferShop"));

        // Ten gems are not enough for coin pack 0 through PurchaseCoins, but
        // ClickOnBuyCoinThroughGems 0 accepts them. It turns 10 gems into 100 coins, so 500
        // becomes 600.
        G.TotalGems = 10;
        Run("call UIHandler.PurchaseCoins 0");
        Assert.Equal("Not Enough Gems To Purchase The Coin.", TextOf("Message"));
        Run("call UIHandler.ClickOnBuyCoinThroughGems 0");
        Assert.Equal(0, G.TotalGems);
        Assert.Equal("600", TextOf("CoinText"));
        // A second buy with 0 gems is refused with a differently worded message from the
        // PurchaseCoins refusal.
        Run("call UIHandler.ClickOnBuyCoinThroughGems 0");
        Assert.Equal("You Dont Have Enough Gem To Purchase Coin.", TextOf("Message"));
        // Pack 1 costs 25 gems, so 30 becomes 5, and it gives 300 coins, so 600 becomes 900.
        G.TotalGems = 30;
        Run("call UIHandler.PurchaseCoins 1");
        Assert.Equal(5, G.TotalGems);
        Assert.Equal(900, G.TotalCoins);
    }

    [Fact]
    public void SettingsSwitchSoundMusicAndTheController()
    {
        Run("call UIHandler.ClickOnSettingButton");
        Assert.True(Active("SettingScreen") && Active("DissablePannel"));
        // Turning sound off swaps the switch sprite and mutes the Canvas audio source to volume 0.
        Run("call UIHandler.ClickOnSound");
        Assert.False(G.Sound);
        Assert.Equal("SwitchOff", Get<Image>("SoundSwitch").sprite.name);
        Assert.Equal(0, Get<AudioSource>("Canvas").volume);
        // The music toggle stops and restarts the audio source on the Global object.
        Run("call UIHandler.ClickOnMusic");
        Assert.False(G.Music);
        Assert.False(Get<AudioSource>("Global").isPlaying);
        Run("call UIHandler.ClickOnMusic");
        Assert.True(Get<AudioSource>("Global").isPlaying);
        Run("call UIHandler.SelectControllerButton 1");
        Assert.Equal(Global.Controller.DoubleJoyStickFire, G.PlayerController);
        Assert.True(Active("DoubleStickCheck"));
        Assert.False(Active("SingleStickCheck"));
        // HideActiveScreen closes both the settings screen and the dimming panel;
        // HideSettingScreen closes the settings screen as well.
        Run("call UIHandler.HideActiveScreen");
        Assert.False(Active("SettingScreen") || Active("DissablePannel"));
        Run("call UIHandler.ClickOnSettingButton", "call UIHandler.HideSettingScreen");
        Assert.False(Active("SettingScreen"));
    }

    [Fact]
    public void DoubleStickIsRefusedForTheMissileTank()
    {
        // Two Next clicks reach tank 2. There the double stick is refused and the controller stays
        // single stick.
        Run("call UIHandler.ClickOnNextButton", "call UIHandler.ClickOnNextButton", "call UIHandler.SelectControllerButton 1");
        Assert.Equal("You Can Not Set The Double Joy Stick Controller In Missile Fire Tank.", TextOf("Message"));
        Assert.Equal(Global.Controller.SingleJoyStickFire, G.PlayerController);
    }

    [Fact]
    public void PlayButtonOpensTheMapOnTheHighestUnlockedLevel()
    {
        // One completed level with two stars makes level 1 the highest unlocked level, so the map
        // opens on it.
        G.levels[0].Star = 2;
        Run("call UIHandler.ClickOnPlayButtonUp");
        Assert.True(Active("MapScreen"));
        Assert.True(Camera.main.orthographic);
        Assert.True(Camera.main.GetComponent<ScrollMap>().enabled);
        Assert.Equal("1", TextOf("LevelNumber"));
        Assert.True(UI.LevelTanks[0].transform.GetChild(4).gameObject.activeSelf);
        Assert.Equal(UI.LevelTanks[0].transform.position.x, UI.Arrow.transform.position.x);
        // Two stars on level 0 show as two golden stars and one silver star. The next level's star
        // container stays hidden.
        Assert.Equal(new[] { "GoldenStar", "GoldenStar", "SilverStar" },
            UI.StarContainers[0].transform.Cast<Transform>().Select(s => s.GetComponent<SpriteRenderer>().sprite.name));
        Assert.False(UI.StarContainers[1].activeSelf);
        Assert.Equal("ShutterOpenAnimation", Get<Animator>("Shutter").state);
        Assert.False(Active("LockImage"));
        // Enemy counts for the map level are written into the first child text of each
        // NumbersOfEnemy entry.
        Assert.Equal("1", UI.NumbersOfEnemy[6].transform.GetChild(0).GetComponent<Text>().text);

        // Showing level 1 on the shutter displays the lock image and different enemy counts, with
        // entry 2 hidden.
        Run("call UIHandler.SetTheMapShutter 1");
        Assert.True(Active("LockImage"));
        Assert.Equal("3", UI.NumbersOfEnemy[0].transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(UI.NumbersOfEnemy[2].activeSelf);
        Run("call UIHandler.HandleShutter");
        Assert.Equal("ShutterCloseAnimation", Get<Animator>("Shutter").state);
        // Leaving the map returns to the upgrade screen and switches the camera back from
        // orthographic.
        Run("call UIHandler.ClickOnMapScreenBackButton");
        Assert.False(Active("MapScreen"));
        Assert.True(Active("UpgradeScreen"));
        Assert.False(Camera.main.orthographic);
    }

    [Fact]
    public void MapIsRefusedForATankNotBought()
    {
        // Tank 1 is not bought, so Play shows the unlock message and the map stays closed.
        Run("call UIHandler.ClickOnNextButton", "call UIHandler.ClickOnPlayButtonUp");
        Assert.Equal("Please Unlock The Tank First.", TextOf("Message"));
        Assert.False(Active("MapScreen"));
    }

    [Fact]
    public void BackButtonsSlideTheUpgradeDetailsAway()
    {
        // The upgrade details slide in at x 0 and slide back to x -500 on either back button.
        Run("call UIHandler.ClickOnUpgreadButton");
        Assert.Equal(0, Find("TankDetails").transform.position.x);
        Run("call UIHandler.ClickOnUpgradeBackButton");
        Assert.Equal(-500, Find("TankDetails").transform.position.x);
        Assert.True(Active("NextButton"));
        // Leaving upgrades deactivates the first child of every feature tab, so no tab stays
        // highlighted.
        Assert.DoesNotContain(UI.TankFeturesItem, tab => tab.transform.GetChild(0).gameObject.activeSelf);
        Run("call UIHandler.ClickOnTankDamageSelectionTab", "call UIHandler.ClickOnHomeScreenBackButton");
        Assert.Equal(-500, Find("TankDetails").transform.position.x);
        Assert.False(Active("MapScreen"));
    }

    [Fact]
    public void MapPlayButtonStoresTheLevelAndLoadsTheGameAfterASecond()
    {
        // The map play button stores level 0 as the current level and shows the loading canvas.
        Run("call UIHandler.ClickOnPlayButtonUp", "call UIHandler.ClickOnMapScreenPlayButton");
        Assert.Equal(0, G.currentlevel);
        Assert.True(Active("CanvasLoadingScreen"));
        Assert.False(Active("MapScreen"));
        // The game scene loads between 0.9 and 1.1 seconds after the click.
        Run("wait 0.9");
        Assert.Equal("LevelScreen", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelButtonLoadsTheGameAtOnce()
    {
        // A level button stores its level number and loads the game within one short wait.
        Run("call UIHandler.ClickOnLevelButton 3");
        Assert.Equal(3, UI.Current_Level);
        Run("wait 0.02");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DailyBonusShowsTheReadyRewardPaysItAndCountsDownAgain()
    {
        // On first open the 50-coin bonus is ready and the collect button is active.
        Run("call UIHandler.ClickOnDailyBonus");
        Assert.True(Active("DailyBonusScreen"));
        Assert.Equal("Your Bonus 50 Coins is ready, you can collect.", TextOf("BonusMessage"));
        Assert.True(Get<Button>("CollectBonus").interactable);
        // Collecting adds 50 to both the stored total and the coin text, then disables collect.
        Run("call UIHandler.ClickOnCollectDailyReward");
        Assert.Equal("550", TextOf("CoinText"));
        Assert.Equal(550, G.TotalCoins);
        Assert.False(Get<Button>("CollectBonus").interactable);
        // After a second the timer counts down from 24 hours, so it shows 23:59.
        Run("wait 1.1");
        Assert.StartsWith("23:59:", TextOf("BonusTimer"));

        // The collected bonus stays collected over a menu load and a restart.
        Run("scene LevelScreen", "wait 0.1");
        // After a scene reload and a restart, the timer still runs and collect stays disabled, so
        // the claim time was saved.
        Program.Start();
        Run("call UIHandler.ClickOnDailyBonus", "wait 1.1");
        Assert.StartsWith("23:59:", TextOf("BonusTimer"));
        Assert.False(Get<Button>("CollectBonus").interactable);

        // A day later the next step of the cycle is paid.
        UI.playerInfo.NotificationSec = System.DateTime.Now.AddDays(-1);
        // Moving the stored time a day back makes the next step of the cycle ready: 75 coins, so
        // 550 becomes 625.
        Run("call UIHandler.HideActiveScreen", "call UIHandler.ClickOnDailyBonus", "wait 1.1");
        Assert.Equal("Your Bonus 75 Coins is ready, you can collect.", TextOf("BonusMessage"));
        Run("call UIHandler.ClickOnCollectDailyReward");
        Assert.Equal(625, G.TotalCoins);
    }

    [Fact]
    public void DailyBonusPanelCountsDownReschedulesTheReminderAndClaimsTheDay()
    {
        // Opening the panel replaces the queued reminder with one for the remaining countdown.
        Run("call UIHandler.ClickOnDailyBonus", "wait 1.05");
        DailyBonusController daily = Get<DailyBonusController>("DailyBonusScreen");
        Assert.StartsWith("23:59:", daily.TimerText[0].text);
        Assert.Contains("in 23:59:", Assert.Single(NotificationManager.Scheduled));
        // Claiming day 1 pays 50 coins and one spin, so 500 becomes 550 and spins go from 1 to 2.
        // The day then advances to 2.
        Run("call DailyBonusController.ClickONClaimReward");
        Assert.Equal("Congratulations You Have Collect 50 Coins, 0 Gems, And Free Spin", TextOf("Message"));
        Assert.Equal(550, G.TotalCoins);
        Assert.Equal(2, G.RemainingSpinner);
        Assert.Equal(2, daily.Day);
        // Only the button of the current day is green and shiny; the claimed day turns red.
        Assert.Equal("GreenButton", daily.BonusButtons[1].sprite.name);
        Assert.Equal("RedButton", daily.BonusButtons[0].sprite.name);
        Assert.True(daily.BonusButtons[1].GetComponent<UIShiny>().enabled);
        Assert.False(daily.BonusButtons[0].GetComponent<UIShiny>().enabled);
    }

    [Fact]
    public void CompletingLevelOneOffersAnAchievementThatMustBeCollectedBeforeClosing()
    {
        // Destroying the level's enemies counts one single-fire and one laser-fire tank toward the
        // kill achievements.
        PlayLevel();
        DestroyAllEnemies();
        Assert.Equal(1, CustomAchivement.Instance.TotalSingleFireTankDestroy);
        Assert.Equal(1, CustomAchivement.Instance.TotalLaserFireTankDestroy);
        // The waits let the level end, and generating the next level then shows the achievement
        // screen.
        Run("wait 2.1", "call TextFileReader.GenerateNextLevel", "wait 2.5");
        Assert.True(Active("AchievementScreen"));
        // Closing is refused while rewards are uncollected. After collecting them all, closing
        // works and the screen does not come back on the next menu entry.
        Run("call UIHandler.ClickOnAchivmentCloseButton");
        Assert.Equal("Please, Collect All The Rewards First.", TextOf("Message"));
        Assert.True(Active("AchievementScreen"));
        Run("call AchivementController.ClickOnCollectAllReward", "call UIHandler.ClickOnAchivmentCloseButton");
        Assert.False(Active("AchievementScreen"));
        Run("scene LevelScreen", "wait 1.5");
        Assert.False(Active("AchievementScreen"));
    }

    [Fact]
    public void WatchVideoOpensThePanelAndArmsTheFiftyCoinReward()
    {
        // The argument names the parent, so the panel is created under Canvas.
        Run("call UIHandler.ClickOnWatchVideo Canvas");
        GameObject panel = Find("VideoPannel(Clone)");
        Assert.Equal("Canvas", panel.transform.parent.name);
        Assert.Equal("Free Coins", panel.GetComponent<WatchVideoPannelController>().TitleMessage);
        Assert.Equal("Watch full video and get 50 free coins.", panel.GetComponent<WatchVideoPannelController>().Instructionmessage);
        // Firing the reward callback pays 50 coins directly, so 500 becomes 550.
        GoogleMobileAdsDemoScript.Instance.rewardEvent();
        Assert.Equal("550", TextOf("CoinText"));
    }

    [Fact]
    public void BackKeyOffersRatingOnlyAtTheHomeScreenAndButtonsScale()
    {
        // Escape is ignored while the settings screen is open. At the home screen it opens the
        // rating panel.
        Run("call UIHandler.ClickOnSettingButton", "key Escape");
        Assert.False(Active("RateAppPannel"));
        Run("call UIHandler.HideActiveScreen", "key Escape");
        Assert.True(Active("RateAppPannel"));
        Run("call UIHandler.ClickOnRateUs");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.tanks", Output.ToString());
        // Pressing a button scales it to 1.1, and releasing it restores 1.
        Run("call UIHandler.ClickOnButtonDown NextButton");
        Assert.Equal(1.1f, Find("NextButton").transform.localScale.x, 3);
        Run("call UIHandler.ClickOnButtonUp NextButton");
        Assert.Equal(1f, Find("NextButton").transform.localScale.x, 3);
    }

    [Fact]
    public void BackKeyIsIgnoredBehindTheBarrier()
    {
        // Opening a tab and then switching screens by hand leaves the blocking barrier active, so
        // Escape does nothing.
        Run("call UIHandler.ClickOnTankDamageSelectionTab");
        Find("UpgradeScreen").SetActive(false);
        Find("HomeScreen").SetActive(true);
        Run("key Escape");
        Assert.False(Active("RateAppPannel"));
    }

    [Fact]
    public void ButtonClickPlaysItsSound()
    {
        // The click sound plays through the AudioManager's own source.
        Run("call AudioManager.PlayeButtonClickSound");
        Assert.True(Get<AudioSource>("AudioManager").isPlaying);
    }

    [Fact]
    public void OfflinePromotionRecordsTransformsAndShowsStoredImagesInTurn()
    {
        // Outside the editor the transforms are printed and level 20's file is left as it is.
        Assert.Contains("GameObject (1) posi ====== > 4 2 10", Output.ToString());
        Assert.Equal("Planes", File.ReadAllLines("Assets/StreamingAssets/Level20.txt")[0]);
        Show_ofline_ads_landscap ads = Get<Show_ofline_ads_landscap>("Show_ofline_ads_landscap");
        // Two UI images stand in as the portrait target and the landscape target.
        Image image = UI.ItemImages[0], landscape = UI.ItemImages[1];
        // Without stored image files the sprite stays null, and the download button opens its
        // fallback link.
        ads.ShowOfflineAds(image);
        Assert.Null(image.sprite);
        Run("call Show_ofline_ads_landscap.ClickonDownloadButton");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.game", Output.ToString());
        // Even with a count of 2, missing files still leave the sprite null in both show methods.
        PlayerPrefs.SetInt("totalcount", 2);
        ads.ShowOfflineAds(image);
        ads.ShowOfflineAds1(image, landscape);
        Assert.Null(image.sprite);

        // The same 24-byte buffer is written under all three names, so the portrait, icon and
        // landscape lookups each find a file.
        byte[] png = new byte[24];
        new byte[] { 137, 80, 78, 71 }.CopyTo(png, 0);
        png[19] = 4;
        png[23] = 3;
        // Folder is where the files are read from, so they must be written there before the show
        // calls.
        foreach (string file in new[] { "texture1", "icon_texture1", "landscape_texture1" }) File.WriteAllBytes(Path.Combine(Folder, file), png);
        PlayerPrefs.SetInt("totalcount", 2);
        PlayerPrefs.SetString("Applink1", "https://example.com/one");
        ads.ShowOfflineAds(image);
        Assert.Equal(4, image.sprite.texture.width);
        // The first show with files stores App_ID 0 and uses the stored Applink1 for the download
        // link.
        Assert.Equal(0, PlayerPrefs.GetInt("App_ID", -1));
        Run("call Show_ofline_ads_landscap.ClickonDownloadButton");
        Assert.Contains("OpenURL: https://example.com/one", Output.ToString());
        // The landscape image is loaded and its object activated, with height 3 read from the
        // buffer.
        ads.ShowOfflineAds1(image, landscape);
        Assert.Equal(3, landscape.sprite.texture.height);
        Assert.True(landscape.gameObject.activeSelf);
        // With totalcount 3 the stored App_ID becomes 2. Setting totalcount back to 2 makes the
        // next show store 0, so App_ID stays below the count.
        PlayerPrefs.SetInt("totalcount", 3);
        ads.ShowOfflineAds(image);
        Assert.Equal(2, PlayerPrefs.GetInt("App_ID", -1));
        PlayerPrefs.SetInt("totalcount", 2);
        ads.ShowOfflineAds(image);
        Assert.Equal(0, PlayerPrefs.GetInt("App_ID", -1));
    }

    [Fact]
    public void TiltTurnsTheHandleCameraWithPitchKeptBetweenTwelveAndTwenty()
    {
        // A tilt of 0.3 and -0.5 settles after three seconds at pitch 17 and yaw 3.
        Run("tilt 0.3 -0.5 0", "wait 3");
        Vector3 angles = Find("HandleCamera").transform.eulerAngles;
        Assert.InRange(angles.x, 16.9f, 17.1f);
        Assert.InRange(angles.y, 2.9f, 3.1f);
        // A large tilt either way stops at the pitch limits: 20 at the top and 12 at the bottom.
        Run("tilt 0 -3 0", "wait 3");
        Assert.InRange(Find("HandleCamera").transform.eulerAngles.x, 19.9f, 20.1f);
        Run("tilt 0 1 0", "wait 3");
        Assert.InRange(Find("HandleCamera").transform.eulerAngles.x, 11.9f, 12.1f);
    }

    [Fact]
    public void DragTurnsThePreviewTankWhileAllowedAndScrollsTheMap()
    {
        Transform support = Find("Support").transform;
        float yaw = support.eulerAngles.y;
        // The drag comes while the tank switch still blocks rotation, so the yaw is unchanged.
        Run("call UIHandler.ClickOnNextButton", "drag 960 540 1160 540");
        Assert.Equal(yaw, support.eulerAngles.y, 3);
        // Once rotation is re-enabled, the same 200-pixel drag turns the yaw back by 37.5 degrees.
        // Adding 360 and taking modulo 360 keeps the expected angle in range.
        Run("wait 1.6", "drag 960 540 1160 540");
        Assert.Equal((yaw - 37.5f + 360) % 360, support.eulerAngles.y, 3);

        // Going back to tank 0 allows the map to open, where dragging scrolls the camera instead
        // of turning the tank.
        Run("call UIHandler.ClickOnPreviousButton", "call UIHandler.ClickOnPlayButtonUp");
        Transform cam = Camera.main.transform;
        Vector3 before = cam.position;
        Run("drag 960 540 1160 540");
        // 200 pixels of a 1080-pixel-high view 100 units high: the ground follows the pointer.
        Assert.Equal(-200 / 10.8f, Vector3.Dot(cam.position - before, cam.right), 2);
        // The scroll moves only along the camera's right axis; height stays the same.
        Assert.Equal(before.y, cam.position.y, 3);
    }
}
