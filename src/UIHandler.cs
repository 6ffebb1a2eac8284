/*
 * Runs the main menu scene of a tank game: a turning 3D preview of the chosen tank with an upgrade
 * shop, a level map, coin and gem shops, settings, a daily bonus and an achievement popup.
 * Persistent state such as coins, gems, levels and per-tank purchased and equipped flags is read
 * from and written to Global.Instance and playerInfo. This class keeps view state such as
 * currentSelectedTank, current_Item_no and ShutterOpen. Start redraws currency and settings, then
 * CodeExecutionDelay picks the equipped tank, fires it once and lets SetRotationStart unlock
 * rotation. Slot presses go through ClickonBuybutton, which buys or equips for the open tab and
 * then redraws that tab through RefreshMenuItems. The play path runs DissableTheUI, SetMapScreen
 * and SetTheMapShutter, then ClickOnMapScreenPlayButton loads the GamePlay scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Networking;

using Firebase.Analytics;


/// <summary>
/// Expects one instance in the menu scene. Many serialized lists below are parallel and are read by
/// fixed index (five item slots, five tanks, seven enemy badges, three stars), so the Inspector has
/// to give them at least those lengths.
/// </summary>
public class UIHandler : MonoBehaviour
{
    /// <summary>
    /// Feature tab buttons indexed by current_Item_no. Child 0 of each is the highlight that shows
    /// which tab is open, and FeaturesItemEnableDissable sets their Button.interactable together.
    /// </summary>
    public List<GameObject> TankFeturesItem = new List<GameObject>();
    /// <summary>
    /// Slides cycled by ClickOnShowPreviousTank and indexed by CurrentTankIndex; wrapping depends
    /// on TankObjects.Count.
    /// </summary>
    public List<GameObject> TankObjects = new List<GameObject>();
    public GameObject LevelScreen;
    public GameObject HomeScreen;
    /// <summary>
    /// Parent of the tank preview models, where child i is tank i for i from 0 to 4. Child (i, 0,
    /// 0) of a tank holds the extra weapon mesh and renderer that PreviewExtraWeaponMode changes.
    /// </summary>
    public GameObject Tank;
    /// <summary>
    /// Lower hull renderer whose first material gets the movement speed texture of the selected
    /// tank in PreviewMovementItems and SetTank.
    /// </summary>
    public GameObject TankDownPart;
    public List<string> TankAnimNames = new List<string>();
    /// <summary>
    /// Upper part renderers indexed by tank number. Their first material gets the damage item
    /// texture.
    /// </summary>
    public List<GameObject> TankUpPart = new List<GameObject>();
    public GameObject CoinShop;
    public GameObject GemsShop;
    public GameObject SuperOfferShop;
    public GameObject MainShop;
    public GameObject SettingScreen;
    public GameObject SoundSwitch;
    public GameObject MusicSwitch;
    public GameObject SingleStickCheck;
    public GameObject DoubleStickCheck;
    public GameObject UpgradeScreen;
    public GameObject MapScreen;
    public GameObject PlayScreen;
    /// <summary>
    /// Marker object, child 4 of a level tank. It is set on entering the map and hidden again by
    /// ClickOnMapScreenBackButton.
    /// </summary>
    public GameObject LastSelectedLeveTank;
    public GameObject WorldUpgradeScreen;
    public GameObject Shutter;
    public GameObject MapShutter;
    /// <summary>
    /// Shown in the map shutter when the level passed to SetTheMapShutter is locked.
    /// </summary>
    public GameObject LockImage;


    /// /////////////////////= For Loading Screen ///////////////////////////////
    public GameObject CanvasLoadingScreen;
    public GameObject WorldLoadingScreen;

    /// ////////////////////////== For Shop Handler ///////////////////////////
    public GameObject Gems;
    public GameObject Coins;

    public Button SelectController;
    [HideInInspector]
    public float ScreenRatio;
    public GameObject Arrow;
    public GameObject DailyBonusScreen;
    public GameObject DissablePannel;
    public GameObject PreviewTank;
    public GameObject TankDetails;
    [HideInInspector]
    public GameObject CurrentActivePnnel;
    public GameObject NextButton;
    public GameObject PreviousButton;
    /// <summary>
    /// Lock and UnlockButton are shown together while the previewed tank is not purchased.
    /// </summary>
    public GameObject Lock;
    public GameObject UnlockButton;
    public GameObject Support;
    /// <summary>
    /// Level picked on the map. SetTheMapShutter writes it and ClickOnMapScreenPlayButton copies it
    /// into Global.Instance.currentlevel before loading.
    /// </summary>
    public int Current_Level;
    /// <summary>
    /// One container per map level, in the order of Global.Instance.levels. Its children 0 to 2 are
    /// that level's star sprites.
    /// </summary>
    public List<GameObject> StarContainers = new List<GameObject>();

    public GameObject FireLight;

    public GameObject LaserBeam;
    public GameObject MuzzleFlash;
    public GameObject Target;
    /// <summary>
    /// Set active whenever a feature tab opens. While it is active, Update ignores Escape for the
    /// rate prompt.
    /// </summary>
    public GameObject Barrier;
    public GameObject WarningPopup;

    #region == Target Area For Collider Disable And UI Appearance ===//
    public GameObject RateAppPannel;
    #endregion
    /// <summary>
    /// Index into TankObjects of the slide on screen.
    /// </summary>
    public int CurrentTankIndex;
    #region Game Menu Item
    // For Coin And Gems
    public Text CoinText;
    public Text GemsText;
    #endregion
    #region Game Menu Item For Crew screen
    /// <summary>
    /// Open feature tab: 0 tank, 1 damage, 2 health, 3 movement speed, 4 extra weapon, 5 bomb, 6
    /// missile, 7 defence. ClickonBuybutton, ClickOnMenuItem and RefreshMenuItems branch on this
    /// number, and TankFeturesItem is indexed by it.
    /// </summary>
    public int current_Item_no;
    /// <summary>
    /// Values count from 0 in the listed order, so their numbers don't line up with the tab numbers
    /// stored in current_Item_no.
    /// </summary>
    public enum ItemType
    {
        Top10,//0
        Tanks,
        ExtraWeapon,
        Helth,
        MovementSpeed,
        Bomb,
        Missile,
        Defence
    }
    public PlayerInfo playerInfo;
    /// <summary>
    /// Tank being previewed and edited, 0 to 4, mapped by SelectPLayerType to single, double,
    /// missile, follow and laser fire. It indexes the per-tank item lists on Global.Instance, the
    /// Tank children and TankUpPart.
    /// </summary>
    public int currentSelectedTank;
    public int currentSelectedDamage;
    public int currentSelectedHelth;
    public int currentSelectedMovementSpeed;
    public int currentSelecedExtraWeapon;

    // For Changing The Images of Item Areas


    public List<Image> ItemImages = new List<Image>();
    public Sprite NormalItemImage;

    // For Changing The Price Of Item Areas

    public List<Text> ItemPrice = new List<Text>();

    // For Chaning The Main Item Image

    public List<GameObject> MainItems = new List<GameObject>();

    // For Chaning The Item Button Image And Display

    public List<Button> ItemButton = new List<Button>();
    public Sprite NormalButton;
    public Sprite EquippiedImage;
    public Sprite EquippedButton;

    /// <summary>
    /// Mesh per extra weapon number, used by PreviewExtraWeaponMode in place of the mounted weapon.
    /// </summary>
    public List<Mesh> ExtraWeaponMesh = new List<Mesh>();
    #region Lvele 2 tank model

    /// <summary>
    /// Seven enemy count badges in the order single, double, missile, follow, laser, cannon tower
    /// and sci-fi turret, as read in SetTheMapShutter. Child 0 of each holds the count text.
    /// </summary>
    public List<GameObject> NumbersOfEnemy = new List<GameObject>();
    #endregion
    #region Level 4 Tank Model
    /// <summary>
    /// Each of these labels has ten child images that form a bar. For equipped item n, cells 0 to
    /// 2n+1 are green and the rest red.
    /// </summary>
    public Text TankFireDamageText;
    public Text TankHelthText;
    public Text TankMovementSpeedText;
    #endregion
    /// <summary>
    /// One object per level. Child 4 is the level marker, and the object's x and z place Arrow on
    /// the map.
    /// </summary>
    public List<GameObject> LevelTanks = new List<GameObject>();

    #region World Upgrade Screen Daily Bonus

    /// <summary>
    /// One image per bonus day. The image at playerInfo.BonusIndex is drawn at full alpha when a
    /// bonus is ready and the others at 0.3.
    /// </summary>
    public List<Image> DailyBonusImages = new List<Image>();



    #endregion

    #endregion
    #region Game Play Singleton And Enemy Type For Damage
    /// <summary>
    /// Set by the first Awake to run. Other scripts reach the menu through it.
    /// </summary>
    public static UIHandler Instance;
    /// <summary>
    /// Animator state per tank number, played by PreviewExtraWeaponMode after it swaps the weapon
    /// mesh.
    /// </summary>
    public List<string> ExtraWeaponAnim = new List<string>();
    #endregion
    #region Functions For Shutter

    [HideInInspector]
    public int ShutterOpen;
    public Text CoinUnlocktext;


    #endregion
    #region Functions For Shop

    #region Shop 1
    public ItemType ShopItem;
    /// <summary>
    /// ShopCoin and ShopGems are parallel: pack i costs ShopGems[i] gems and gives ShopCoin[i]
    /// coins.
    /// </summary>
    public List<int> ShopCoin = new List<int>();
    public List<int> ShopGems = new List<int>();
    public Sprite GreenSprite;
    public Sprite RedSprite;
    public Text Price_20Gems;
    public Text Price_50Gems;
    public Text Price_100Gems;
    public Text Price_250Gems;
    public Text Price_SuperOffer;
    #endregion

    #region Shop 2

    public Sprite SwitchOn;
    public Sprite SwitchOff;

    #endregion
    #endregion
    #region Map Screen Items
    /// <summary>
    /// Three star images in the map shutter, drawn golden up to the level's star count.
    /// </summary>
    public List<Image> Stars;
    public Sprite GoldenSprite;
    public Sprite SilverSprite;
    public Text MapScreenLevelText;
    #endregion
    #region For Warning Popup
    public Text MassageText;
    #endregion
    #region For Loading Screen
    public Image LoadingImage;
    public Text TimerText;
    public Button CollectBonus;
    #endregion

    #region World change codes
    public Text DailyBonusMassageText;
    #endregion

    #region Achievement Screen
    public GameObject CustomAchivementScreen;
    #endregion

    #region Spinner
    public Text SpinnerCount;

    #endregion

    /// <summary>
    /// Barrel points for muzzle flashes: 0 single fire, 1 and 2 the two double fire barrels, 3
    /// missile, 4 follow fire.
    /// </summary>
    public List<GameObject> Muzzle = new List<GameObject>();

    /// <summary>
    /// One percentage label per health item slot. GenerateHelthProgressText divides by
    /// HelthAmount[4], so it needs five health amounts per tank.
    /// </summary>
    public List<Text> HelthPercentage = new List<Text>();

    private void Awake()
    {
        // A second instance leaves Instance pointing at the first and is not destroyed, so calls
        // through Instance keep reaching the first one.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The music source sits on the object named Global and plays at half volume. Play is
        // called only when music is on and nothing is playing, so coming back to this scene
        // doesn't restart the track.
        GameObject.Find("Global").GetComponent<AudioSource>().volume = 0.5f;
        if (Global.Instance.Music)
        {
            if (!GameObject.Find("Global").GetComponent<AudioSource>().isPlaying)
                GameObject.Find("Global").GetComponent<AudioSource>().Play();
        }


        // Both casts are needed; integer division would turn 1920/1080 into 1 instead of about
        // 1.78.
        ScreenRatio = ((float)Screen.width / (float)Screen.height);
        CoinText.text = Global.Instance.TotalCoins.ToString();
        GemsText.text = Global.Instance.TotalGems.ToString();
        // Marks the shared game state as GameOver while the menu is on screen.
        PlayerData.game = PlayerData.GameState.GameOver;
        SetUpSettingScreen();
        UpdateCoinAndGems();
        // Keeps the marker of the furthest unlocked level so ClickOnMapScreenBackButton can hide
        // it later. getcurrentlevel has to return a valid LevelTanks index here.
        LastSelectedLeveTank = LevelTanks[getcurrentlevel()].transform.GetChild(4).gameObject;
        // The rest of the setup runs a tenth of a second later in CodeExecutionDelay, after the
        // other Start calls of this frame.
        StartCoroutine(CodeExecutionDelay());
    }

    IEnumerator CodeExecutionDelay()
    {
        // Runs the intro: it picks the equipped tank, previews it, fires it once a second later
        // and gives back rotation 1.5 s after that.
        yield return new WaitForSeconds(0.1f);

        // The first equipped tank of the five wins. If none is flagged, currentSelectedTank keeps
        // its current value and Global.Instance.SelectedTank is not written.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.TankItemEquipped[i])
            {
                currentSelectedTank = i;
                Global.Instance.SelectedTank = i;
                break;
            }

        }


        PreviewSelectedTank(currentSelectedTank);


        // An unbought tank is still previewed, with the lock and the unlock button over it.
        if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
        {
            Lock.SetActive(true);
            UnlockButton.SetActive(true);
        }
        else
        {
            Lock.SetActive(false);
            UnlockButton.SetActive(false);



        }

        // Rotation and the drag collider stay off while the firing preview plays, and the
        // turntable resets to -50 degrees of yaw. SetRotationStart turns both back on.
        Support.GetComponent<TankRotater>().AllowToRotate = false;
        Support.GetComponent<BoxCollider>().enabled = false;
        Support.transform.localRotation = Quaternion.Euler(0, -50, 0);
        string anim = "";

        // Animator state per tank number. Tank 4 gets a blank name, but it takes the laser branch
        // below and never plays it.
        anim = currentSelectedTank == 0 ? "SingleFireTankAnim" : currentSelectedTank == 1 ? "DoubleFireTankAnim" : currentSelectedTank == 2 ? "MissileFireTankAnim" : currentSelectedTank == 3 ? "FollowFireTankAnim" : " ";
        if (currentSelectedTank != 4)
        {
            yield return new WaitForSeconds(1f);
        print("part =-===>>> " + Tank.transform.GetChild(currentSelectedTank).name);
        // The Animator is enabled before Play, so the state is evaluated from time 0 on the same
        // frame.
        Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().enabled = true;
        Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().Play(anim, -1, 0);

        // A muzzle flash and the FireLight animation go with the shot. GenerateFlash picks barrels
        // by currentSelectedTank.
        GenerateFlash();
        FireLight.GetComponent<Animator>().Play("LightAnimation", -1, 0);
        }

        else
        {
            
                yield return new WaitForSeconds(1f);
                // Tank 4 shows a beam instead: a LaserBeam copy placed at a fixed world point and
                // aimed at Target through its EffectSettings.
                GameObject Prefab = (GameObject)Instantiate(LaserBeam);
                Prefab.transform.position = new Vector3(9.034199f, 15.26971f, -2.569107f);
                Prefab.GetComponent<EffectSettings>().Target = Target;
            
        }
        // Started after the 1 s wait, so rotation comes back about 2.5 s after this coroutine
        // began.
        StartCoroutine(SetRotationStart());
        #region  Activate achievment screen
        if (CustomAchivement.Instance.TankUnlockRewardAvailable || CustomAchivement.Instance.LevelCompletRewardAvailable || CustomAchivement.Instance.StarRewardAvailable ||
             CustomAchivement.Instance.SingleFireEnemyDestroyRewardAvailable || CustomAchivement.Instance.DoubleFireEnemyDestroyRewardAvailable || CustomAchivement.Instance.MissileFireEnemyDestroyRewardAvailable ||
            CustomAchivement.Instance.FollowFireEnemyDestroyRewardAvailable || CustomAchivement.Instance.LaserFireEnemyDestroyRewardAvailable || CustomAchivement.Instance.CanonTowerEnemyDestroyRewardAvailable ||
            CustomAchivement.Instance.ScifyEnemyDestroyRewardAvailable)
        {
            // Shown when any of the reward flags on CustomAchivement is set.
            // ClickOnAchivmentCloseButton keeps it open until every reward is collected.
            CustomAchivementScreen.SetActive(true);
        }
        #endregion

        #region Star Achivement Set
        // Stars from every level are added up and only the highest tier reached is reported: tier
        // 0 from 10 stars, 1 from 25, 2 from 50, 3 from 100 and 4 from 150. For example, 60 stars
        // report tier 2; fewer than 10 report nothing.
        int totalStar = 0;
        for (int i = 0; i < Global.Instance.levels.Length; i++)
        {
            totalStar += Global.Instance.levels[i].Star;
        }

        if (totalStar >= 150)
        {
            CustomAchivement.Instance.SetStarCompleteAchivement(4);
        }

        else if (totalStar >= 100)
        {
            CustomAchivement.Instance.SetStarCompleteAchivement(3);
        }

        else if (totalStar >= 50)
        {
            CustomAchivement.Instance.SetStarCompleteAchivement(2);
        }

        else if (totalStar >= 25)
        {
            CustomAchivement.Instance.SetStarCompleteAchivement(1);
        }

        else if (totalStar >= 10)
        {
            CustomAchivement.Instance.SetStarCompleteAchivement(0);
        }
        #endregion

        // Spinner count, bars and extra weapon preview are drawn last, once currentSelectedTank
        // has its final value.
        SpinnerCount.text = Global.Instance.RemainingSpinner.ToString();
        RefreshItemsProcess();
        CheckExtraWeapon();
    }

    public void CheckExtraWeapon()
    {
        // Previews the first equipped of the five extra weapon slots of the selected tank. With
        // none equipped, the model keeps the mesh it had.
        for (int m = 0; m < 5; m++)
        {
            if (Global.Instance.extraWeapons[currentSelectedTank].Equipped[m])
            {
                PreviewExtraWeaponMode(m);
                break;
            }
        }
    }
    public void RefreshItemsProcess()
    {
        // Stays 0 if no damage item is equipped; the health and speed bars start again from 0.
        int equipitemindex = 0;
        // The damage, health and speed bars repeat the same scan and fill. For example, slot 2
        // equipped gives cells 0 to 5 green (six of ten), slot 4 fills all ten, and slot 0 or
        // nothing equipped gives two.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.tankDamageItems[currentSelectedTank].Equipped[i])
            {
                equipitemindex = i;
                break;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i <= (2 * equipitemindex) + 1)
            {
                TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }

        equipitemindex = 0;
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.helthItems[currentSelectedTank].Equipped[i])
            {
                equipitemindex = i;
                break;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i <= (2 * equipitemindex) + 1)
            {
                TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }

        equipitemindex = 0;
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[i])
            {
                equipitemindex = i;
                break;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i <= (2 * equipitemindex) + 1)
            {
                TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }
    }

    IEnumerator StartFireFlash()
    {
        // Same firing preview as the intro, started by the next and previous buttons. The
        // animation name is picked before the 1 s wait and the model after it.
        string anim = "";

        anim = currentSelectedTank == 0 ? "SingleFireTankAnim" : currentSelectedTank == 1 ? "DoubleFireTankAnim" : currentSelectedTank == 2 ? "MissileFireTankAnim" : currentSelectedTank == 3 ? "FollowFireTankAnim" : " ";
        print("current selected tank =-===>>> " + anim);
        if (currentSelectedTank != 4)
        {
            yield return new WaitForSeconds(1f);
            print("part =-===>>> " + Tank.transform.GetChild(currentSelectedTank).name);
            Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().enabled = true;
            Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().Play(anim, -1, 0);
            GenerateFlash();
            FireLight.GetComponent<Animator>().Play("LightAnimation", -1, 0);
        }

        else
        {
            // Tank 4 has no firing animation. The beam copy is placed and aimed as in the intro.
            yield return new WaitForSeconds(1f);

                print("part =-===>>> " + Tank.transform.GetChild(currentSelectedTank).name);
                GameObject Prefab = (GameObject)Instantiate(LaserBeam);
                Prefab.transform.position = new Vector3(9.034199f, 15.26971f, -2.569107f);
                Prefab.GetComponent<EffectSettings>().Target = Target;
        }
    }



    public void GenerateFlash()
    {


        // Spawns MuzzleFlash copies at the selected tank's barrels with a fixed 125 degree yaw:
        // one for tanks 0, 2 and 3, two for tank 1 and none for tank 4. ClickOnPlayButtonUp finds
        // these copies by name and removes them.
        if (currentSelectedTank == 0)
        {
            GameObject Flash = (GameObject)Instantiate(MuzzleFlash);
            Flash.transform.position = Muzzle[0].transform.position;
            Flash.transform.localRotation = Quaternion.Euler(0, 125, 0);
        }

        else if (currentSelectedTank == 1)
        {
            GameObject Flash = (GameObject)Instantiate(MuzzleFlash);
            Flash.transform.position = Muzzle[1].transform.position;
            Flash.transform.localRotation = Quaternion.Euler(0, 125, 0);
            GameObject Flash1 = (GameObject)Instantiate(MuzzleFlash);
            Flash1.transform.position = Muzzle[2].transform.position;
            Flash1.transform.localRotation = Quaternion.Euler(0, 125, 0);

        }

        else if (currentSelectedTank == 2)
        {
            GameObject Flash = (GameObject)Instantiate(MuzzleFlash);
            Flash.transform.position = Muzzle[3].transform.position;
            Flash.transform.localRotation = Quaternion.Euler(0, 125, 0);
        }

        else if (currentSelectedTank == 3)
        {

            GameObject Flash = (GameObject)Instantiate(MuzzleFlash);
            Flash.transform.position = Muzzle[4].transform.position;
            Flash.transform.localRotation = Quaternion.Euler(0, 125, 0);

        }
    }
    IEnumerator SetRotationStart()
    {
        // Waits 1.5 s, then lets the player turn the tank again and reactivates both arrow buttons
        // that the intro and the next and previous buttons switched off.
        yield return new WaitForSeconds(1.5f);
        Support.GetComponent<TankRotater>().AllowToRotate = true;
        Support.GetComponent<BoxCollider>().enabled = true;
        NextButton.GetComponent<Button>().interactable = true;
        PreviousButton.GetComponent<Button>().interactable = true;

    }

    public void SetUpSettingScreen()
    {
        // Copies the saved sound, music and controller choices onto the settings switches. Only
        // the sound-off case changes this object's volume; with sound on, the AudioSource keeps
        // its scene value.
        if (Global.Instance.Sound)
        {
            SoundSwitch.GetComponent<Image>().sprite = SwitchOn;
        }

        else
        {
            SoundSwitch.GetComponent<Image>().sprite = SwitchOff;
            GetComponent<AudioSource>().volume = 0f;
        }

        if (Global.Instance.Music)
        {
            MusicSwitch.GetComponent<Image>().sprite = SwitchOn;
        }

        else
        {
            MusicSwitch.GetComponent<Image>().sprite = SwitchOff;
        }

        if (Global.Instance.PlayerController == Global.Controller.SingleJoyStickFire)
        {
            SingleStickCheck.SetActive(true);
            DoubleStickCheck.SetActive(false);
        }

        else
        {
            DoubleStickCheck.SetActive(true);
            SingleStickCheck.SetActive(false);
        }
    }

    #region Code For World Screen = Remainig
    public void ClickOnLevelButton(int LevelNo)
    {

        // Loads GamePlay at once. Current_Level is set here but not copied to
        // Global.Instance.currentlevel, unlike ClickOnMapScreenPlayButton.
        Current_Level = LevelNo;
        SceneManager.LoadScene("GamePlay");
    }


    #endregion  

    #region Button working For Upgrade Screen

    #region Functions  For Slide Screens

    public void ClickOnShowPreviousTank()
    {
        // Steps back with wraparound. Unless the new index is the last one, it shows the new slide
        // and hides the slide after it; after wrapping it hides slide 0. For example, with 3
        // slides at index 0, slide 2 is shown and slide 0 hidden.
        CurrentTankIndex--;
        if (CurrentTankIndex < 0)
        {
            CurrentTankIndex = TankObjects.Count - 1;
        }

        if (CurrentTankIndex != TankObjects.Count - 1)
        {
            TankObjects[CurrentTankIndex].SetActive(true);
            TankObjects[CurrentTankIndex + 1].SetActive(false);
        }

        else
        {
            TankObjects[CurrentTankIndex].SetActive(true);
            TankObjects[0].SetActive(false);
        }


    }

    public Vector3 GetPlacablePositions(float ratio)
    {
        // Camera target for the open details view, scaled by the aspect ratio. For example, ratio
        // 1.5 gives (57, 7.5, -99).
        Vector3 ReachPosition = new Vector3(ratio * 38, ratio * 5f, ratio * -66);
        return ReachPosition;
    }


    #endregion
    #region Functions For Unlocking Weapons

    public void ClickOnSelectExtraWeapon() //working
    {

        // Percentages belong to the health tab only, so they are cleared when another tab opens.
        ClearHelthPercentageText();
        // Step 1//
        #region Dbactivate
        if (currentSelectedTank == 2 || currentSelectedTank == 4)
        {
            // Tanks 2 and 4 take no extra weapon. The warning returns before any UI change, so the
            // previous tab stays open and highlighted.
            ShowMassageScreen("You Can Not Set Extra Weapon To This Tank.", "Warning");
            return;
        }
        #endregion
        Barrier.SetActive(true);
        // Slot buttons are on for tabs 0, 1, 3 and 4 and off for tabs 2, 5, 6 and 7.
        EnablItemsButtons();
        // Step 2//
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        // The old tab's highlight is hidden before current_Item_no changes. Reversing these steps
        // would leave the old tab highlighted.
        current_Item_no = 4;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        // Flies the camera and slides in the details panel only if it is off screen.
        EnableTheUI();

        // For Chaning Item Image = Step 3
        for (int i = 0; i < 5; i++)
        {
            // Three slot states: unbought shows its price and the price element, bought but
            // unequipped shows EQUIPE, and equipped gets the equipped panel and button sprites.
            ItemImages[i].sprite = Global.Instance.extraWeapons[currentSelectedTank].WeaponSprite[i];
            if (!Global.Instance.extraWeapons[currentSelectedTank].Purchesed[i])
            {
                ItemPrice[i].text = Global.Instance.extraWeapons[currentSelectedTank].Price[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);//= Text
            }

            else if (!Global.Instance.extraWeapons[currentSelectedTank].Equipped[i])
            {
                ItemPrice[i].text = "EQUIPE";//= Text
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false); //= Text

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                ItemPrice[i].text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void ClickONSelectHelth()
    {
        // Percentages are filled only on this tab, and the slot buttons are switched off after it.
        GenerateHelthProgressText();
        DissableItemButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 2;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        Barrier.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            // Same three slot states as the other tabs, read from the selected tank's health
            // items.
            ItemImages[i].sprite = Global.Instance.helthItems[currentSelectedTank].HelthSprite[i];
            if (!Global.Instance.helthItems[currentSelectedTank].Purchesed[i])
            {
                ItemPrice[i].text = Global.Instance.helthItems[currentSelectedTank].Price[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.helthItems[currentSelectedTank].Equipped[i])
            {

                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void ClickOnSelectMovementSpeed()
    {
        // Opens tab 3 and fills the slots from the selected tank's movement speed items. Pressing
        // an owned slot later retextures the lower hull through ClickOnMenuItem.
        ClearHelthPercentageText();

        EnablItemsButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 3;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        Barrier.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            // Slot i shows the movement item sprite for the selected tank, and its state picks the
            // price, EQUIPE or equipped look.
            ItemImages[i].sprite = Global.Instance.movementSpeedItems[currentSelectedTank].movementSprite[i];
            if (!Global.Instance.movementSpeedItems[currentSelectedTank].Purchesed[i])
            {
                ItemPrice[i].text = Global.Instance.movementSpeedItems[currentSelectedTank].Price[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region === Weapons === //
    public void ClickOnSelectBomb()
    {
        // Opens tab 5. Bomb, missile and defence items are shared by all tanks, so their lists on
        // Global.Instance are not indexed by currentSelectedTank.
        ClearHelthPercentageText();
        DissableItemButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 5;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);


        EnableTheUI();

        Barrier.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            // Sprite, price and flags come from the flat bomb arrays, index i for slot i.
            ItemImages[i].sprite = Global.Instance.BombItemSprite[i];
            if (!Global.Instance.BombItemPurchesed[i])
            {
                ItemPrice[i].text = Global.Instance.BombItemPrice[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.BombItemEquipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    public void ClickOnSelectMissile()
    {
        // Opens tab 6 and fills the slots from the shared missile arrays, just like the bomb tab.
        ClearHelthPercentageText();
        DissableItemButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 6;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        Barrier.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            ItemImages[i].sprite = Global.Instance.MissileItemSprite[i];
            if (!Global.Instance.MissileItemPurchesed[i])
            {
                ItemPrice[i].text = Global.Instance.MissileItemPrice[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.MissileItemEquipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    #endregion
    public void ClickOnNextButton() //working
    {
        // Both arrows stay non-interactable until SetRotationStart reactivates them 1.5 s later,
        // so clicks can't overlap one preview with the next.
        NextButton.GetComponent<Button>().interactable = false;
        PreviousButton.GetComponent<Button>().interactable = false;


        currentSelectedTank++;

        // Wraps from 4 back to 0. The tank count is fixed at five here, not read from Tank's
        // children.
        if (currentSelectedTank >= 5)
        {
            currentSelectedTank = 0;
        }


        // The bars, player type, lock, price and extra weapon all follow the new
        // currentSelectedTank before the model is switched and fired.
        RefreshItemsProcess();
        SelectPLayerType(currentSelectedTank);

        // Lock and unlock button follow the purchase flag. The unlock price label is refreshed
        // even for owned tanks.
        Lock.SetActive(!Global.Instance.TankItemPurchesed[currentSelectedTank]);
        UnlockButton.SetActive(!Global.Instance.TankItemPurchesed[currentSelectedTank]);
        CoinUnlocktext.text = Global.Instance.TankItemPrice[currentSelectedTank].ToString();

        PreviewSelectedTank(currentSelectedTank);

        CheckExtraWeapon();


        #region Set Start Position and 
        Support.GetComponent<TankRotater>().AllowToRotate = false;
        Support.GetComponent<BoxCollider>().enabled = false;
        Support.transform.localRotation = Quaternion.Euler(0, -50, 0);
        #endregion
        // Both coroutines start together: the shot fires at 1 s and rotation returns at 1.5 s.
        StartCoroutine(StartFireFlash());
        StartCoroutine(SetRotationStart());


    }

    public void ClickOnPreviousButton() //working
    {
        NextButton.GetComponent<Button>().interactable = false;
        PreviousButton.GetComponent<Button>().interactable = false;
        // Mirrors ClickOnNextButton and wraps from 0 back to 4.
        currentSelectedTank--;

        if (currentSelectedTank < 0)
        {
            currentSelectedTank = 4;
        }
        RefreshItemsProcess();
        SelectPLayerType(currentSelectedTank);

        Lock.SetActive(!Global.Instance.TankItemPurchesed[currentSelectedTank]);
        UnlockButton.SetActive(!Global.Instance.TankItemPurchesed[currentSelectedTank]);
        CoinUnlocktext.text = Global.Instance.TankItemPrice[currentSelectedTank].ToString();

        PreviewSelectedTank(currentSelectedTank);

        CheckExtraWeapon();


        #region Set Start Position
        Support.GetComponent<TankRotater>().AllowToRotate = false;
        Support.GetComponent<BoxCollider>().enabled = false;
        Support.transform.localRotation = Quaternion.Euler(0, -50, 0);
        #endregion

        StartCoroutine(StartFireFlash());
        StartCoroutine(SetRotationStart());

    }

    #region === Helth Cap === //
    public void ClickOnSelectDefence()
    {
        // Opens tab 7 and fills the slots from the shared defence arrays, like the bomb and
        // missile tabs.
        ClearHelthPercentageText();
        DissableItemButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 7;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        Barrier.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            // Slot i shows defence item i, and its state picks the price, EQUIPE or equipped look.
            ItemImages[i].sprite = Global.Instance.DefenceItemSprite[i];
            if (!Global.Instance.DefenceItemPurchesed[i])
            {
                ItemPrice[i].text = Global.Instance.DefenceItemPrice[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.DefenceItemEquipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    #endregion
    #endregion

    #region Function For World Upgrade Screen
    public void EnableTheUI()
    {
        // An x position below -200 means the details panel is off screen. Only then does this fly
        // the camera to the ratio-scaled spot, play the appear animation and hide the arrows, so
        // switching tabs while the panel is in view doesn't replay the move.
        if (TankDetails.transform.position.x < -200)
        {
            StartCoroutine(SetTankShuffleAniamtion(GetPlacablePositions(ScreenRatio)));
            UpgradeScreen.GetComponent<Animator>().enabled = true;
            NextButton.SetActive(false);
            PreviousButton.SetActive(false);
            UpgradeScreen.GetComponent<Animator>().Play("MenuItemAppearAnimation", -1, 0);
        }
    }


    public IEnumerator SetTankShuffleAniamtion(Vector3 reachPosition)
    {
        // Moves the main camera toward reachPosition at 150 units per second, one step per frame.
        while (true)
        {
            yield return new WaitForEndOfFrame();

            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, reachPosition, 150f * Time.deltaTime);
            // MoveTowards lands exactly on the target once it is within one step, so this equality
            // test ends the loop.
            if (Camera.main.transform.position == reachPosition)
                break;
        }
        // Feature tabs become interactable at the end of the move, whichever way the camera went.
        FeaturesItemEnableDissable(true);
    }

    public void RateApp()
    {
        // Opened from Update when Escape is pressed on a screen that passes CheckRateApp.
        RateAppPannel.SetActive(true);
    }

    public void DissableTheUI()
    {
        // Works both ways. With the details panel off screen it goes on to the map; with it in
        // view it only slides the panel away.
        if (TankDetails.transform.position.x < -200)
        {
            // An unbought tank can't be taken to the map. The warning returns before any screen
            // change.
            if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
            {
                ShowMassageScreen("Please Unlock The Tank First.", "Warning");
                return;
            }
            UpgradeScreen.GetComponent<Animator>().enabled = false;
            UpgradeScreen.SetActive(false);
            WorldUpgradeScreen.SetActive(false);
            MapScreen.SetActive(true);
            // The map uses an orthographic camera with ScrollMap panning and the camera Animator
            // off. ClickOnMapScreenBackButton restores perspective.
            Camera.main.orthographic = true;
            Camera.main.gameObject.GetComponent<Animator>().enabled = false;
            Camera.main.GetComponent<ScrollMap>().enabled = true;
            Camera.main.transform.position = new Vector3(40, 45, -55);
            Camera.main.transform.rotation = Quaternion.Euler(new Vector3(40, -45, 0));
            Camera.main.orthographicSize = 50;
            MapShutter.SetActive(true);
            SetMapScreen();
            SetTheMapShutter(getcurrentlevel());
            // The label is 1-based: level index 4 shows as 5.
            MapScreenLevelText.text = (getcurrentlevel() + 1).ToString();
            Gems.SetActive(false);
            Coins.SetActive(false);

            // The chosen tank becomes the player type and selected tank, and its equipped state is
            // stored through SetTankEquippedItem before play.
            SelectPLayerType(currentSelectedTank);
            Global.Instance.SelectedTank = currentSelectedTank;
            Global.Instance.SetTankEquippedItem(currentSelectedTank);

        }

        else
        {
            // Tabs stay disabled while the camera moves back. SetTankShuffleAniamtion makes them
            // interactable again when it arrives.
            FeaturesItemEnableDissable(false);
            NextButton.SetActive(true);
            PreviousButton.SetActive(true);
            StartCoroutine(SetTankShuffleAniamtion(new Vector3(0f, 15f, -80f)));
            UpgradeScreen.GetComponent<Animator>().enabled = true;
            UpgradeScreen.GetComponent<Animator>().Play("MenuItemDisappearAnimation", -1, 0);
        }
    }

    public void FeaturesItemEnableDissable(bool interactable)
    {
        // Sets interactable on every tab button in TankFeturesItem together.
        for (int i = 0; i < TankFeturesItem.Count; i++)
        {
            TankFeturesItem[i].GetComponent<Button>().interactable = interactable;
        }
    }

    public void ClickOnTankSelectionTab() //working
    {
        // On tab 0, slot i is tank i. Its flags come from the tank lists, not from
        // currentSelectedTank.
        EnablItemsButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 0;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        // For Chaning Item Image = Step 3
        for (int i = 0; i < 5; i++)
        {
            // Same three slot states as the other tabs, from the tank sprite, price, purchased and
            // equipped lists.
            ItemImages[i].sprite = Global.Instance.TankItemSprite[i];
            if (!Global.Instance.TankItemPurchesed[i])
            {
                ItemPrice[i].text = Global.Instance.TankItemPrice[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.TankItemEquipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void ClickOnTankDamageSelectionTab()
    {
        // Opens tab 1 from the selected tank's damage items. An owned slot press retextures the
        // upper part through ClickOnMenuItem.
        ClearHelthPercentageText();
        EnablItemsButtons();
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(false);
        current_Item_no = 1;
        TankFeturesItem[current_Item_no].transform.GetChild(0).gameObject.SetActive(true);

        EnableTheUI();

        Barrier.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            // Slot i shows damage item i of the selected tank, with its price, EQUIPE or equipped
            // look.
            ItemImages[i].sprite = Global.Instance.tankDamageItems[currentSelectedTank].TankDamageSprite[i];
            if (!Global.Instance.tankDamageItems[currentSelectedTank].Purchesed[i])
            {
                ItemPrice[i].text = Global.Instance.tankDamageItems[currentSelectedTank].Price[i].ToString();
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            }

            else if (!Global.Instance.tankDamageItems[currentSelectedTank].Equipped[i])
            {
                ItemPrice[i].text = "EQUIPE";
                MainItems[i].GetComponent<Image>().sprite = NormalItemImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = NormalButton;
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }

            else
            {
                MainItems[i].GetComponent<Image>().sprite = EquippiedImage;
                MainItems[i].transform.GetChild(2).GetComponent<Image>().sprite = EquippedButton;
                MainItems[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
                MainItems[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void SelectPLayerType(int no)
    {
        // Numbers outside 0 to 4 leave Player_Type unchanged.
        switch (no)
        {
            case 0: Global.Instance.Player_Type = Global.PlayerType.SingleFire;
                break;
            case 1: Global.Instance.Player_Type = Global.PlayerType.DoubleFire;
                break;
            case 2: Global.Instance.Player_Type = Global.PlayerType.MissileFire;
                break;
            case 3: Global.Instance.Player_Type = Global.PlayerType.FollowFire;
                break;
            case 4: Global.Instance.Player_Type = Global.PlayerType.LaserFire;
                break;
        }
    }

    public void ClickonBuybutton(int no)// working
    {

        // no is the pressed slot, 0 to 4. Depending on the open tab, this equips an owned item,
        // buys one when coins reach its price, or opens the coin shop. Every tab except 0 first
        // needs the selected tank to be purchased.
        switch (current_Item_no)
        {
            #region = = Tank Selection Item = =
            case 0:
                {

                    // Pressing a tank that is already equipped does nothing.
                    if (Global.Instance.TankItemPurchesed[no])
                    {

                        if (!Global.Instance.TankItemEquipped[no])
                        {
                            Global.Instance.TankItemEquipped[no] = true;
                            Global.Instance.SetTankEquippedItem(no);
                            // Only the first other equipped tank is cleared. That keeps one
                            // equipped tank as long as no more than one was equipped before.
                            for (int i = 0; i < 5; i++)
                            {
                                if (i != no)
                                {
                                    if (Global.Instance.TankItemEquipped[i])
                                    {
                                        Global.Instance.TankItemEquipped[i] = false;
                                        Global.Instance.SetTankEquippedItem(i);
                                        break;
                                    }
                                }
                            }

                            // Tank 2 forces the single stick controller, matching
                            // SelectControllerButton, which refuses the double stick for the
                            // missile tank.
                            if (no == 2)
                            {
                                Global.Instance.PlayerController = Global.Controller.SingleJoyStickFire;
                            }

                            SelectPLayerType(no);
                            // The preview is switched first, then the slot list is redrawn to show
                            // the new EQUIPPED slot.
                            ClickOnMenuItem(no);
                            RefreshMenuItems(current_Item_no);
                        }
                    }

                    //  // For Coin Selection
                    else if (Global.Instance.TotalCoins >= Global.Instance.TankItemPrice[no])
                    {
                        // Tanks are bought in order: tank n needs tank n-1 purchased. For example,
                        // with tanks 0 and 1 owned, tank 2 can be bought and pressing tank 3 gives
                        // the warning.
                        if (no == 0)
                        {
                            Global.Instance.SetTankPurchaseItem(no);
                            UpdateCoinAndGems();
                        }

                        else
                        {
                            if (Global.Instance.TankItemPurchesed[no - 1])
                            {
                                Global.Instance.TotalCoins -= Global.Instance.TankItemPrice[no];
                                Global.Instance.SetTankPurchaseItem(no);
                                RefreshMenuItems(current_Item_no);
                                UpdateCoinAndGems();
                            }

                            else
                            {
                                ShowMassageScreen("Please Purchase The Previous Item First", "Warning");
                            }
                        }
                    }



                    else // === Get Coin from shop ===  //
                    {
                        // Not enough coins opens the coin shop.
                        OpenCoinShop();
                    }
                }
                break;
            #endregion
            #region = = Tank Fire Times = =


            case 1:
                {
                    // ==== >> For Unlock Condition On Tanks
                    if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                    {
                        ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                        return;
                    }


                    // Damage items go per tank, in the same equip, ordered purchase or shop flow
                    // as tanks.
                    if (Global.Instance.tankDamageItems[currentSelectedTank].Purchesed[no])
                    {

                        if (!Global.Instance.tankDamageItems[currentSelectedTank].Equipped[no])
                        {
                            Global.Instance.tankDamageItems[currentSelectedTank].Equipped[no] = true;
                            Global.Instance.SetTankDamageEquippedItem(currentSelectedTank, no);
                            for (int i = 0; i < Global.Instance.tankDamageItems[currentSelectedTank].Equipped.Count; i++)
                            {
                                if (i != no)
                                {
                                    if (Global.Instance.tankDamageItems[currentSelectedTank].Equipped[i])
                                    {
                                        Global.Instance.tankDamageItems[currentSelectedTank].Equipped[i] = false;
                                        Global.Instance.SetTankDamageEquippedItem(currentSelectedTank, i);
                                        break;
                                    }
                                }
                            }



                            // The damage bar is redrawn at once from the new slot: slot 3 greens
                            // cells 0 to 7.
                            for (int i = 0; i < 10; i++)
                            {
                                if (i <= no * 2 + 1)
                                {
                                    TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
                                }

                                else
                                {
                                    TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
                                }
                            }

                            ClickOnMenuItem(no);
                            RefreshMenuItems(current_Item_no);
                        }
                    }

                    else if (Global.Instance.TotalCoins >= Global.Instance.tankDamageItems[currentSelectedTank].Price[no])
                    {
                        // A purchase leaves the item unequipped; a second press on the slot equips
                        // it.
                        if (no == 0)
                        {
                            Global.Instance.TotalCoins -= Global.Instance.tankDamageItems[currentSelectedTank].Price[no];
                            Global.Instance.tankDamageItems[currentSelectedTank].Purchesed[no] = true;
                            Global.Instance.SetTankDamagePurchaseItem(currentSelectedTank, no);
                            UpdateCoinAndGems();
                        }

                        else
                        {
                            // Item n of a tank needs item n-1 of that tank first.
                            if (Global.Instance.tankDamageItems[currentSelectedTank].Purchesed[no - 1])
                            {
                                Global.Instance.TotalCoins -= Global.Instance.tankDamageItems[currentSelectedTank].Price[no];
                                Global.Instance.tankDamageItems[currentSelectedTank].Purchesed[no] = true;
                                Global.Instance.SetTankDamagePurchaseItem(currentSelectedTank, no);
                                RefreshMenuItems(current_Item_no);
                                UpdateCoinAndGems();
                            }

                            else
                            {
                                ShowMassageScreen("Please Purchase The Previous Item First", "Warning");
                            }
                        }
                    }

                    else
                    {
                        OpenCoinShop();
                    }
                }

                break;
            #endregion
            #region = = Tank Fire Helth = =
            case 2:
                {
                    // ==== >> For Unlock Condition On Tanks
                    if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                    {
                        ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                        return;
                    }
                    // Health items follow the damage flow. Their preview is the bar only, since
                    // ClickOnMenuItem has no case 2.
                    if (Global.Instance.helthItems[currentSelectedTank].Purchesed[no])
                    {

                        if (!Global.Instance.helthItems[currentSelectedTank].Equipped[no])
                        {
                            Global.Instance.helthItems[currentSelectedTank].Equipped[no] = true;
                            Global.Instance.SetHelthEquippedItem(currentSelectedTank, no);
                            for (int i = 0; i < Global.Instance.helthItems[currentSelectedTank].Equipped.Count; i++)
                            {
                                if (i != no)
                                {
                                    if (Global.Instance.helthItems[currentSelectedTank].Equipped[i])
                                    {
                                        Global.Instance.helthItems[currentSelectedTank].Equipped[i] = false;
                                        Global.Instance.SetHelthEquippedItem(currentSelectedTank, i);
                                        break;
                                    }
                                }
                            }

                            // Health bar from the new slot, using the same 2n+1 rule.
                            for (int i = 0; i < 10; i++)
                            {
                                if (i <= no * 2 + 1)
                                {
                                    TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
                                }

                                else
                                {
                                    TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
                                }
                            }

                            ClickOnMenuItem(no);
                            RefreshMenuItems(current_Item_no);
                        }
                    }

                    else if (Global.Instance.TotalCoins >= Global.Instance.helthItems[currentSelectedTank].Price[no])
                    {
                        if (no == 0)
                        {
                            Global.Instance.TotalCoins -= Global.Instance.helthItems[currentSelectedTank].Price[no];
                            Global.Instance.helthItems[currentSelectedTank].Purchesed[no] = true;
                            Global.Instance.SetHelthPurchaseItem(currentSelectedTank, no);
                            UpdateCoinAndGems();
                        }

                        else
                        {
                            if (Global.Instance.helthItems[currentSelectedTank].Purchesed[no - 1])
                            {
                                Global.Instance.TotalCoins -= Global.Instance.helthItems[currentSelectedTank].Price[no];
                                Global.Instance.helthItems[currentSelectedTank].Purchesed[no] = true;
                                Global.Instance.SetHelthPurchaseItem(currentSelectedTank, no);
                                RefreshMenuItems(current_Item_no);
                                UpdateCoinAndGems();
                            }

                            else
                            {
                                ShowMassageScreen("Please Purchase The Previous Item First", "Warning");
                            }
                        }
                    }

                    else
                    {
                        OpenCoinShop();
                    }
                }
                break;
            #endregion
            #region Tank Movemnet Speed
            case 3:
                {
                    // ==== >> For Unlock Condition On Tanks
                    if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                    {
                        ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                        return;
                    }

                    // Movement speed follows the damage flow. ClickOnMenuItem case 3 retextures
                    // the lower hull.
                    if (Global.Instance.movementSpeedItems[currentSelectedTank].Purchesed[no])
                    {

                        if (!Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[no])
                        {
                            Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[no] = true;
                            Global.Instance.SetMovementSpeedEquippedItem(currentSelectedTank, no);
                            for (int i = 0; i < Global.Instance.movementSpeedItems[currentSelectedTank].Equipped.Count; i++)
                            {
                                if (i != no)
                                {
                                    if (Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[i])
                                    {
                                        Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[i] = false;
                                        Global.Instance.SetMovementSpeedEquippedItem(currentSelectedTank, i);
                                        break;
                                    }
                                }
                            }



                            // Speed bar from the new slot.
                            for (int i = 0; i < 10; i++)
                            {
                                if (i <= no * 2 + 1)
                                {
                                    TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
                                }

                                else
                                {
                                    TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
                                }
                            }

                            ClickOnMenuItem(no);
                            RefreshMenuItems(current_Item_no);
                        }
                    }

                    else if (Global.Instance.TotalCoins >= Global.Instance.movementSpeedItems[currentSelectedTank].Price[no])
                    {
                        if (no == 0)
                        {
                            Global.Instance.TotalCoins -= Global.Instance.movementSpeedItems[currentSelectedTank].Price[no];
                            Global.Instance.movementSpeedItems[currentSelectedTank].Purchesed[no] = true;
                            Global.Instance.SetMovementSpeedPurchaseItem(currentSelectedTank, no);
                            UpdateCoinAndGems();
                        }

                        else
                        {
                            if (Global.Instance.movementSpeedItems[currentSelectedTank].Purchesed[no - 1])
                            {
                                Global.Instance.TotalCoins -= Global.Instance.movementSpeedItems[currentSelectedTank].Price[no];
                                Global.Instance.movementSpeedItems[currentSelectedTank].Purchesed[no] = true;
                                Global.Instance.SetMovementSpeedPurchaseItem(currentSelectedTank, no);
                                RefreshMenuItems(current_Item_no);
                                UpdateCoinAndGems();
                            }

                            else
                            {
                                ShowMassageScreen("Please Purchase The Previous Item First", "Warning");
                            }
                        }
                    }

                    else
                    {
                        OpenCoinShop();
                    }
                }
                break;
            #endregion
            #region = = Tank Extra Weapon = = // done
            case 4:
                {
                    // ==== >> For Unlock Condition On Tanks
                    if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                    {
                        ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                        return;
                    }

                    // Extra weapons follow the damage flow. Equipping swaps the mounted mesh
                    // through ClickOnMenuItem case 4.
                    if (Global.Instance.extraWeapons[currentSelectedTank].Purchesed[no])
                    {

                        if (!Global.Instance.extraWeapons[currentSelectedTank].Equipped[no])
                        {
                            Global.Instance.extraWeapons[currentSelectedTank].Equipped[no] = true;
                            Global.Instance.SetExtraWeaponEquippedItem(currentSelectedTank, no);
                            for (int i = 0; i < Global.Instance.extraWeapons[currentSelectedTank].Equipped.Count; i++)
                            {
                                if (i != no)
                                {
                                    if (Global.Instance.extraWeapons[currentSelectedTank].Equipped[i])
                                    {
                                        Global.Instance.extraWeapons[currentSelectedTank].Equipped[i] = false;
                                        Global.Instance.SetExtraWeaponEquippedItem(currentSelectedTank, i);
                                        break;
                                    }
                                }
                            }


                            ClickOnMenuItem(no);
                            RefreshMenuItems(current_Item_no);
                        }
                    }

                    else if (Global.Instance.TotalCoins >= Global.Instance.extraWeapons[currentSelectedTank].Price[no])
                    {
                        if (no == 0)
                        {
                            Global.Instance.TotalCoins -= Global.Instance.extraWeapons[currentSelectedTank].Price[no];
                            Global.Instance.extraWeapons[currentSelectedTank].Purchesed[no] = true;
                            Global.Instance.SetTankExtraWeaponPurchaseItem(currentSelectedTank, no);
                            UpdateCoinAndGems();
                        }

                        else
                        {
                            if (Global.Instance.extraWeapons[currentSelectedTank].Purchesed[no - 1])
                            {
                                Global.Instance.TotalCoins -= Global.Instance.extraWeapons[currentSelectedTank].Price[no];
                                Global.Instance.extraWeapons[currentSelectedTank].Purchesed[no] = true;
                                Global.Instance.SetTankExtraWeaponPurchaseItem(currentSelectedTank, no);
                                RefreshMenuItems(current_Item_no);
                                UpdateCoinAndGems();
                            }

                            else
                            {
                                ShowMassageScreen("Please Purchase The Previous Item First", "Warning");
                            }
                        }
                    }

                    else
                    {
                        OpenCoinShop();
                    }
                }
                break;
            #endregion

            #region WEAPON
            case 5:
                // ==== >> For Unlock Condition On Tanks
                if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                {
                    ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                    return;
                }

                // Bombs are shared by all tanks and have no order rule: any slot can be bought
                // once coins reach its price.
                if (Global.Instance.BombItemPurchesed[no])
                {




                    if (!Global.Instance.BombItemEquipped[no])
                    {
                        Global.Instance.BombItemEquipped[no] = true;
                        Global.Instance.SetBombEquippedItem(no);
                        // Global.Instance.Bomb is set on equip and nothing in this method clears
                        // it.
                        Global.Instance.Bomb = true;
                        for (int i = 0; i < 5; i++)
                        {
                            if (i != no)
                            {
                                if (Global.Instance.BombItemEquipped[i])
                                {
                                    Global.Instance.BombItemEquipped[i] = false;
                                    Global.Instance.SetBombEquippedItem(i);
                                    break;
                                }
                            }
                        }


                        ClickOnMenuItem(no);
                        RefreshMenuItems(current_Item_no);
                    }
                }

                else if (Global.Instance.TotalCoins >= Global.Instance.BombItemPrice[no])
                {

                    Global.Instance.TotalCoins -= Global.Instance.BombItemPrice[no];
                    Global.Instance.BombItemPurchesed[no] = true;
                    Global.Instance.SetBombPurchaseItem(no);
                    RefreshMenuItems(current_Item_no);
                    UpdateCoinAndGems();
                }

                else
                {
                    OpenCoinShop();
                }
                break;
            #endregion
            #region
            case 6:
                // ==== >> For Unlock Condition On Tanks
                if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                {
                    ShowMassageScreen("Pleast Unlock The Slected Tank First.", "Warning");
                    return;
                }
                // Missiles follow the bomb flow and set Global.Instance.Missile on equip.
                if (Global.Instance.MissileItemPurchesed[no])
                {

                    if (!Global.Instance.MissileItemEquipped[no])
                    {
                        Global.Instance.MissileItemEquipped[no] = true;
                        Global.Instance.SetMissileEquippedItem(no);
                        Global.Instance.Missile = true;

                        for (int i = 0; i < 5; i++)
                        {
                            if (i != no)
                            {
                                if (Global.Instance.MissileItemEquipped[i])
                                {
                                    Global.Instance.MissileItemEquipped[i] = false;
                                    Global.Instance.SetMissileEquippedItem(i);
                                    break;
                                }
                            }
                        }


                        ClickOnMenuItem(no);
                        RefreshMenuItems(current_Item_no);
                    }
                }

                else if (Global.Instance.TotalCoins >= Global.Instance.MissileItemPrice[no])
                {

                    Global.Instance.TotalCoins -= Global.Instance.MissileItemPrice[no];
                    Global.Instance.MissileItemPurchesed[no] = true;
                    Global.Instance.SetMissilePurchaseItem(no);
                    RefreshMenuItems(current_Item_no);
                    UpdateCoinAndGems();
                }

                else
                {
                    OpenCoinShop();
                }
                break;
            #endregion
            #region
            case 7:
                // ==== >> For Unlock Condition On Tanks
                if (!Global.Instance.TankItemPurchesed[currentSelectedTank])
                {
                    ShowMassageScreen("Please, Unlock The Selected Tank First.", "Warning");
                    return;
                }

                // Defence items follow the bomb flow and set Global.Instance.Defence on equip.
                if (Global.Instance.DefenceItemPurchesed[no])
                {

                    if (!Global.Instance.DefenceItemEquipped[no])
                    {
                        Global.Instance.DefenceItemEquipped[no] = true;
                        Global.Instance.SetDefenceEquippedItem(no);
                        Global.Instance.Defence = true;

                        for (int i = 0; i < 5; i++)
                        {
                            if (i != no)
                            {
                                if (Global.Instance.DefenceItemEquipped[i])
                                {
                                    Global.Instance.DefenceItemEquipped[i] = false;
                                    Global.Instance.SetDefenceEquippedItem(i);
                                    break;
                                }
                            }
                        }


                        ClickOnMenuItem(no);
                        RefreshMenuItems(current_Item_no);
                    }
                }

                else if (Global.Instance.TotalCoins >= Global.Instance.DefenceItemPrice[no])
                {

                    Global.Instance.TotalCoins -= Global.Instance.DefenceItemPrice[no];
                    Global.Instance.DefenceItemPurchesed[no] = true;
                    Global.Instance.SetDefencePurchaseItem(no);
                    RefreshMenuItems(current_Item_no);
                    UpdateCoinAndGems();
                }

                else
                {
                    OpenCoinShop();
                }
                break;

                #endregion
        }
    }

    #region Game Menu Item Function Are Define hear

    public void EnablItemsButtons() // working
    {
        // Switches the Button components themselves on, not their interactable flag.
        for (int i = 0; i < ItemButton.Count; i++)
        {
            ItemButton[i].enabled = true;
        }
    }

    public void DissableItemButtons()
    {
        // Turns the slot Button components off so slot clicks are ignored.
        for (int i = 0; i < ItemButton.Count; i++)
        {
            ItemButton[i].enabled = false;
        }
    }


    public void ClickOnMenuItem(int Tank_No) // working
    {
        // Only tabs 0, 1, 3 and 4 have a model preview. On tabs 2, 5, 6 and 7 equipping just
        // redraws the slot list.
        switch (current_Item_no)
        {
            case 0: PreviewSelectedTank(Tank_No); break;
            case 1: PreviewDamageItems(Tank_No);  break;
            case 3: PreviewMovementItems(Tank_No); break;
            case 4: PreviewExtraWeaponMode(Tank_No); break;
        }
    }

    public void PreviewSelectedTank(int no) // working
    {
        // Also sets currentSelectedTank, so equipping on tab 0 makes that tank the one being
        // edited.
        currentSelectedTank = no;
        for (int i = 0; i < 5; i++)
        {
            if (i == no)
            {
                Tank.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Tank.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void PreviewMovementItems(int no) // 3
    {
        // Renderer.materials returns a copy of the array, so the texture change is written back by
        // assigning the array again.
        Material[] material = TankDownPart.GetComponent<MeshRenderer>().materials;
        material[0].mainTexture = Global.Instance.movementSpeedItems[currentSelectedTank].MovementSpeedTexture[no];
        TankDownPart.GetComponent<MeshRenderer>().materials = material;
    }

    public void PreviewDamageItems(int no) // 1
    {
        // Same copy, change and assign-back steps as the hull, on the selected tank's upper part.
        Material[] material = TankUpPart[currentSelectedTank].GetComponent<MeshRenderer>().materials;
        material[0].mainTexture = Global.Instance.tankDamageItems[currentSelectedTank].TankDamageTexture[no];
        TankUpPart[currentSelectedTank].GetComponent<MeshRenderer>().materials = material;
    }

    // == Exceptional Work Extra Weapon Item == //
    #region Preave Extra Weapon
    public void PreviewExtraWeaponMode(int no)
    {
        // Swaps the mesh and texture on child (0, 0) of the selected tank model to extra weapon
        // no, then plays that tank's extra weapon animation from the start.
        print(no + "  :-  ====>>>>   preview extra weapon mode ===>>>>     " + Tank.transform.GetChild(currentSelectedTank).name);
        Tank.transform.GetChild(currentSelectedTank).GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = ExtraWeaponMesh[no];
        Material[] material = Tank.transform.GetChild(currentSelectedTank).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().materials;
        material[0].mainTexture = Global.Instance.extraWeapons[currentSelectedTank].ExtraWeaponTexture[no];
        Tank.transform.GetChild(currentSelectedTank).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().materials = material;
        Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().enabled = true;
        Tank.transform.GetChild(currentSelectedTank).GetComponent<Animator>().Play(ExtraWeaponAnim[currentSelectedTank], -1, 0);
    }
    #endregion

    public void RefreshMenuItems(int itemno)
    {
        // Each tab method also moves the highlight and calls EnableTheUI, so a redraw after a
        // purchase reuses the full open path. Unknown numbers do nothing.
        switch (itemno)
        {
            case 0: ClickOnTankSelectionTab(); break;
            case 1: ClickOnTankDamageSelectionTab(); break;
            case 2: ClickONSelectHelth(); break;
            case 3: ClickOnSelectMovementSpeed(); break;
            case 4: ClickOnSelectExtraWeapon(); break;
            case 5: ClickOnSelectBomb(); break;
            case 6: ClickOnSelectMissile(); break;
            case 7: ClickOnSelectDefence(); break;
            default: break;
        }
    }


    #endregion

    #endregion
    #region Shop 1

    public void OpenCoinShop()
    {
        // Also opened from failed purchases, so MainShop is made active together with the coin
        // page.
        MainShop.SetActive(true);
        CoinShop.SetActive(true);
        GemsShop.SetActive(false);
        SuperOfferShop.SetActive(false);
    }

    public void OpenGemsShop()
    {
        MainShop.SetActive(true);
        GemsShop.SetActive(true);
        CoinShop.SetActive(false);
        SuperOfferShop.SetActive(false);
    }

    public void ClickOnSuperOffer()
    {
        // MainShop is not changed here, so the super offer page shows only while the shop is open.
        SuperOfferShop.SetActive(true);
        GemsShop.SetActive(false);
        CoinShop.SetActive(false);
    }

    public void UpdateCoinAndGems()
    {
        // Redraws both labels from Global.Instance. Called after every change to coins or gems.
        CoinText.text = Global.Instance.TotalCoins.ToString();
        GemsText.text = Global.Instance.TotalGems.ToString();
    }

    public void HideShop()
    {
        SuperOfferShop.SetActive(false);
        GemsShop.SetActive(false);
        CoinShop.SetActive(false);
        MainShop.SetActive(false);
    }

    public void UpdateGemsPrice()
    {
        // Price strings come from Global as they are, with no formatting here.
        Price_20Gems.text = Global.Instance.Product_20gems_Price;
        Price_50Gems.text = Global.Instance.Product_50gems_Price;
        Price_100Gems.text = Global.Instance.Product_100gems_Price;
        Price_250Gems.text = Global.Instance.Product_250gems_Price;
        Price_SuperOffer.text = Global.Instance.Product_SuperOffer_Price;
    }
    #endregion

    #region Shop 2
    #region Functin To work On Setting And Daily Bonus
    public void ClickOnSettingButton()
    {
        // Recorded as the active panel so HideActiveScreen closes it and the blocking
        // DissablePannel.
        CurrentActivePnnel = SettingScreen;
        SettingScreen.SetActive(true);
        DissablePannel.SetActive(true);
    }

    public void HideSettingScreen()
    {
        SettingScreen.SetActive(false);
    }

    public void ClickOnSound()
    {
        // Toggles this object's AudioSource between volumes 0 and 1, apart from the music source
        // on Global.
        if (Global.Instance.Sound)
        {
            Global.Instance.Sound = false;
            SoundSwitch.GetComponent<Image>().sprite = SwitchOff;
            GetComponent<AudioSource>().volume = 0f;
        }

        else
        {
            Global.Instance.Sound = true;
            SoundSwitch.GetComponent<Image>().sprite = SwitchOn;
            GetComponent<AudioSource>().volume = 1f;
        }
    }

    public void ClickOnMusic()
    {
        // Music is stopped and started on the Global object's source instead of muted, so turning
        // it on plays the track again.
        if (Global.Instance.Music)
        {
            Global.Instance.Music = false;
            MusicSwitch.GetComponent<Image>().sprite = SwitchOff;
            GameObject.Find("Global").GetComponent<AudioSource>().Stop();
        }

        else
        {
            Global.Instance.Music = true;
            MusicSwitch.GetComponent<Image>().sprite = SwitchOn;
            GameObject.Find("Global").GetComponent<AudioSource>().Play();
        }
    }


    public void SelectControllerButton(int i)
    {
        // 0 picks the single stick and any other value the double stick. The double stick is
        // refused while the missile tank is the player type, and the warning returns before
        // anything changes.
        if (i == 0)
        {
            Global.Instance.PlayerController = Global.Controller.SingleJoyStickFire;
            SingleStickCheck.SetActive(true);
            DoubleStickCheck.SetActive(false);
        }

        else
        {

            if (Global.Instance.Player_Type == Global.PlayerType.MissileFire)
            {
                ShowMassageScreen("You Can Not Set The Double Joy Stick Controller In Missile Fire Tank.", "Warning");
                return;
            }
            Global.Instance.PlayerController = Global.Controller.DoubleJoyStickFire;
            DoubleStickCheck.SetActive(true);
            SingleStickCheck.SetActive(false);

        }
        print("Global.Instance.PlayerController ===>>> " + Global.Instance.PlayerController);
    }

    #endregion

    #endregion
    #region Uprade Screen

    public void ClickOnUpgreadButton()
    {
        // current_Item_no is set to 0 first, so ClickOnTankSelectionTab hides tab 0's highlight
        // rather than a stale tab's and then shows it again. SetTank then syncs the model and
        // bars.
        current_Item_no = 0;
        UpgradeScreen.SetActive(true);
        HomeScreen.SetActive(false);
        WorldUpgradeScreen.SetActive(true);
        PlayScreen.SetActive(false);
        ClickOnTankSelectionTab();
        SetTank();
    }


    #endregion
    #region Button Work For Map Screen

    public void ClickOnPlayButtonUp()
    {

        // GameObject.Find returns only active objects. Instantiate adds "(Clone)" to copy names,
        // so these look up the beam and the flashes the preview spawned.
        GameObject Flaer = GameObject.Find("FireBeam(Clone)");
        if (Flaer != null)
        {
            Destroy(Flaer);
        }

        Flaer = GameObject.Find("MuzzleFlash1(Clone)");
        if (Flaer != null)
        {
            // Hidden at once, so the search below finds the second barrel's flash.
            Flaer.SetActive(false);
            Destroy(Flaer);
        }

        Flaer = GameObject.Find("MuzzleFlash1(Clone)");
        if (Flaer != null)
        {
            Destroy(Flaer);
        }
        // Leaves the details view for the map, or slides the panel away if it is in view.
        DissableTheUI();
    }

    #endregion
    #region == Map Screen Button Work ==


    public int getcurrentlevel()
    {
        // Returns the index just before the first locked level. For example, Lock flags false,
        // false, true give 1; no locked level gives Length - 1; a locked level 0 gives -1.
        int index = 0;
        for (int i = 0; i < Global.Instance.levels.Length; i++)
        {
            index = i;
            if (Global.Instance.levels[i].Lock)
            {
                index--;
                break;
            }
        }

        return index;
    }

    public void SetMapScreen()
    {
        // Shows and keeps the current level's marker, and moves Arrow over that level while
        // keeping its own height.
        LevelTanks[getcurrentlevel()].transform.GetChild(4).gameObject.SetActive(true);
        LastSelectedLeveTank = LevelTanks[getcurrentlevel()].transform.GetChild(4).gameObject;
        Arrow.transform.position = new Vector3(LevelTanks[getcurrentlevel()].transform.position.x, Arrow.transform.position.y, LevelTanks[getcurrentlevel()].transform.position.z);
        // Walks StarContainers by index into Global.Instance.levels, so there can be no more
        // containers than levels. Unlocked levels get golden stars up to their star count; locked
        // ones hide the container.
        for (int i = 0; i < StarContainers.Count; i++)
        {
            if (!Global.Instance.levels[i].Lock)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (j < Global.Instance.levels[i].Star)
                    {
                        StarContainers[i].transform.GetChild(j).gameObject.GetComponent<SpriteRenderer>().sprite = GoldenSprite;
                    }

                    else
                    {
                        StarContainers[i].transform.GetChild(j).gameObject.GetComponent<SpriteRenderer>().sprite = SilverSprite;
                    }
                }
            }

            else
            {
                StarContainers[i].SetActive(false);
            }
        }
    }

    public void ClickOnUpgradeBackButton()
    {
        // Only acts while the details panel is in view: it slides the panel away and clears every
        // tab highlight.
        if (TankDetails.transform.position.x > -200)
        {
            DissableTheUI();
            for (int i = 0; i < TankFeturesItem.Count; i++)
            {
                TankFeturesItem[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        else
        {

        }
    }



    public void SetTank()
    {
        int dNo = 0;
        int hNo = 0;
        int sNo = 0;

        #region Select Current Tank Out Of Five
        // There is no break, so if more than one tank is flagged the last one becomes
        // currentSelectedTank. Unequipped tanks are hidden.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.TankItemEquipped[i])
            {
                currentSelectedTank = i;
                Tank.transform.GetChild(i).gameObject.SetActive(true);
            }

            else
            {
                Tank.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        #endregion
        #region Select the damage item for current selected tank
        // The first equipped damage item sets the texture. With none, dNo stays 0 and the texture
        // is left as it was.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.tankDamageItems[currentSelectedTank].Equipped[i])
            {
                dNo = i;
                Material[] material = TankUpPart[currentSelectedTank].GetComponent<MeshRenderer>().materials;
                material[0].mainTexture = Global.Instance.tankDamageItems[currentSelectedTank].TankDamageTexture[i];
                TankUpPart[currentSelectedTank].GetComponent<MeshRenderer>().materials = material;
                break;
            }
        }


        for (int i = 0; i < 10; i++)
        {
            if (i <= dNo * 2 + 1)
            {
                TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankFireDamageText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }
        #endregion
        #region Select the movement speed items
        // There is no break here, so the last equipped speed item's texture is the one left on the
        // hull.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.movementSpeedItems[currentSelectedTank].Equipped[i])
            {
                sNo = i;
                Material[] material = TankDownPart.GetComponent<MeshRenderer>().materials;
                material[0].mainTexture = Global.Instance.movementSpeedItems[currentSelectedTank].MovementSpeedTexture[i];
                TankDownPart.GetComponent<MeshRenderer>().materials = material;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            if (i <= sNo * 2 + 1)
            {
                TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankMovementSpeedText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }
        #endregion
        #region Select the helth item
        // Health has no model change; only the bar reflects the first equipped item.
        for (int i = 0; i < 5; i++)
        {
            if (Global.Instance.helthItems[currentSelectedTank].Equipped[i])
            {
                hNo = i;
                break;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (i <= hNo * 2 + 1)
            {
                TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = GreenSprite;
            }

            else
            {
                TankHelthText.transform.GetChild(i).GetComponent<Image>().sprite = RedSprite;
            }
        }
        #endregion      

    }

    public void HandleShutter()
    {
        // Plays the opening or closing animation and flips ShutterOpen between 0 and 1.
        if (ShutterOpen == 0)
        {
            ShutterOpen = 1;
            Shutter.GetComponent<Animator>().enabled = true;
            Shutter.GetComponent<Animator>().Play("ShutterOpenAnimation", -1, 0);
        }

        else
        {
            ShutterOpen = 0;
            Shutter.GetComponent<Animator>().enabled = true;
            Shutter.GetComponent<Animator>().Play("ShutterCloseAnimation", -1, 0);
        }
    }

    public void SetTheMapShutter(int i)
    {
        // Fills the shutter for level i and records it as the level to play. A locked level is
        // still shown, with LockImage over it.
        Current_Level = i;
        if (Global.Instance.levels[i].Lock)
        {
            LockImage.SetActive(true);
        }

        else
        {
            LockImage.SetActive(false);
        }

        // A badge shows only if the level has at least one enemy of that kind, and its text is the
        // count.
        if (Global.Instance.levels[i].SingleFireEnemy > 0)
        {
            NumbersOfEnemy[0].SetActive(true);
            NumbersOfEnemy[0].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].SingleFireEnemy.ToString();

        }
        else
        {
            NumbersOfEnemy[0].SetActive(false);
        }

        if (Global.Instance.levels[i].DoubleFireEnemy > 0)
        {
            NumbersOfEnemy[1].SetActive(true);
            NumbersOfEnemy[1].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].DoubleFireEnemy.ToString();

        }
        else
        {
            NumbersOfEnemy[1].SetActive(false);
        }

        if (Global.Instance.levels[i].MissileFireEnemy > 0)
        {
            NumbersOfEnemy[2].SetActive(true);
            NumbersOfEnemy[2].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].MissileFireEnemy.ToString();
        }
        else
        {
            NumbersOfEnemy[2].SetActive(false);
        }

        if (Global.Instance.levels[i].FollowFireEnemy > 0)
        {
            NumbersOfEnemy[3].SetActive(true);
            NumbersOfEnemy[3].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].FollowFireEnemy.ToString();
        }
        else
        {
            NumbersOfEnemy[3].SetActive(false);
        }

        if (Global.Instance.levels[i].LaserFireEnemy > 0)
        {
            NumbersOfEnemy[4].SetActive(true);
            NumbersOfEnemy[4].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].LaserFireEnemy.ToString();
        }
        else
        {
            NumbersOfEnemy[4].SetActive(false);
        }

        if (Global.Instance.levels[i].CanonTowerEnemy > 0)
        {
            NumbersOfEnemy[5].SetActive(true);
            NumbersOfEnemy[5].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].CanonTowerEnemy.ToString();

        }
        else
        {
            NumbersOfEnemy[5].SetActive(false);
        }

        if (Global.Instance.levels[i].ScifiTurrentEnemy > 0)
        {
            NumbersOfEnemy[6].SetActive(true);
            NumbersOfEnemy[6].transform.GetChild(0).GetComponent<Text>().text = Global.Instance.levels[i].ScifiTurrentEnemy.ToString();
        }
        else
        {
            NumbersOfEnemy[6].SetActive(false);
        }


        // For a level with 2 stars, stars 0 and 1 are golden and star 2 silver.
        for (int j = 0; j < 3; j++)
        {
            if (j < Global.Instance.levels[i].Star)
            {
                Stars[j].GetComponent<Image>().sprite = GoldenSprite;
            }

            else
            {
                Stars[j].GetComponent<Image>().sprite = SilverSprite;
            }
        }

        // Opens only from closed. Picking another level while the shutter is open just refreshes
        // its contents.
        if (ShutterOpen == 0)
        {
            ShutterOpen = 1;
            Shutter.GetComponent<Animator>().enabled = true;
            Shutter.GetComponent<Animator>().Play("ShutterOpenAnimation", -1, 0);
        }

    }

    public void ClickOnMapScreenPlayButton()
    {
        // Puts the camera back in a gameplay framing and hides the map before the loading screen
        // shows.
        Camera.main.GetComponent<ScrollMap>().enabled = false;
        Camera.main.transform.position = new Vector3(0, 5f, -10.94f);
        Camera.main.transform.rotation = Quaternion.Euler(new Vector3(14f, 0, 0));
        Camera.main.orthographicSize = 5;
        MapShutter.SetActive(false);
        // GamePlay reads the chosen level from Global.Instance.currentlevel.
        Global.Instance.currentlevel = Current_Level;
        MapScreen.SetActive(false);
        CanvasLoadingScreen.SetActive(true);
        WorldLoadingScreen.SetActive(true);
        StartCoroutine(LoadLevel());

        Arrow.transform.position = new Vector3(LevelTanks[Global.Instance.currentlevel].transform.position.x, Arrow.transform.position.y, LevelTanks[playerInfo.currentLevel].transform.position.z);

    }

    IEnumerator LoadLevel()
    {
        // Waits a second so the loading screen shows, then loads GamePlay in the background.
        yield return new WaitForSeconds(1);
        AsyncOperation async = SceneManager.LoadSceneAsync("GamePlay");
        while (!async.isDone)
        {
            // AsyncOperation.progress stays at 0.9 until the scene activates, so adding 0.1 lets
            // the bar reach full. For example, progress 0.45 fills 0.55.
            LoadingImage.fillAmount = async.progress + 0.1f;
            yield return null;
        }
    }

    public void ClickOnMapScreenBackButton()
    {
        // Returns from the map to the upgrade view in perspective, shows the currency again and
        // resets the shutter flag so the next map visit opens it.
        MapScreen.SetActive(false);
        Camera.main.orthographic = false;
        Camera.main.GetComponent<ScrollMap>().enabled = false;
        Camera.main.transform.position = new Vector3(0, 15f, -80f);
        Camera.main.transform.rotation = Quaternion.Euler(new Vector3(16f, 0, 0));
        Camera.main.orthographicSize = 30;

        UpgradeScreen.SetActive(true);
        WorldUpgradeScreen.SetActive(true);
        MapShutter.SetActive(false);
        Gems.SetActive(true);
        Coins.SetActive(true);
        ShutterOpen = 0;
        Arrow.transform.position = new Vector3(LevelTanks[Global.Instance.currentlevel].transform.position.x, Arrow.transform.position.y, LevelTanks[playerInfo.currentLevel].transform.position.z);
        LastSelectedLeveTank.SetActive(false);
    }
    #endregion

    #region Function For Warning Popup
    public void ShowMassageScreen(string Message, string Header)
    {
        // The header text is at child (0, 2) of the popup, and the message goes in MassageText.
        WarningPopup.SetActive(true);
        MassageText.text = Message;
        WarningPopup.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Header;
    }


    public void ClickOnOkayButton()
    {
        WarningPopup.SetActive(false);
    }
    #endregion

    #region Functin For Rate us and Daily bonus UI Effect
    public void ClickOnButtonDown(GameObject self)
    {
        // Grows the button by 0.1 in x and y. ClickOnButtonUp takes the same amount back, so a
        // scale of 1 goes to 1.1 and back to 1.
        self.transform.localScale += new Vector3(.1f, .1f, 0);
    }

    public void ClickOnButtonUp(GameObject self)
    {
        self.transform.localScale -= new Vector3(.1f, .1f, 0);
    }

    public void ClickOnRateUs()
    {
        // Opens the store page built from this app's Application.identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    #endregion
    #region == Coding For Daily Bonus Screen ==

    /// <summary>
    /// Collects the daily bonus and restarts the timer from now. The reward shown is paid, then
    /// the index is advanced.
    /// </summary>
    public void ClickOnCollectDailyReward()
    {
        // The timer restarts from now because NotificationSec is set to the current time and
        // BonusAvailable is cleared.
        DissableTheBonusImage();
        CollectBonus.interactable = false;
        playerInfo.NotificationSec = System.DateTime.Now;
        playerInfo.BonusAvailable = false;

        // playerInfo.Coin picks the currency, and BonusIndex picks that day's amount from
        // BonusCoins or BonusGems.
        if (playerInfo.Coin)
        {
            playerInfo.TotalCoins += playerInfo.BonusCoins[playerInfo.BonusIndex];
        }

        else
        {
            playerInfo.TotalGems += playerInfo.BonusGems[playerInfo.BonusIndex];
        }

        playerInfo.BonusIndex++;

        // After seven collections the index returns to 0 and the currency switches. For example,
        // collecting at index 6 on coins moves to index 0 on gems.
        if (playerInfo.BonusIndex >= 7)
        {
            playerInfo.BonusIndex = 0;
            if (playerInfo.Coin)
            {
                playerInfo.Coin = false;
                playerInfo.Gem = true;
            }

            else
            {
                playerInfo.Coin = true;
                playerInfo.Gem = false;
            }
        }

        UpdateCoinAndGems();

        DailyBonusMassageText.text = "Currenty you dont have any bonus to collect.";


        // Reopens the screen in its waiting state, which starts RemainingTime because
        // BonusAvailable is now false.
        ClickOnDailyBonus();

    }

    public void ClickOnDailyBonus()
    {
        // Recorded as the active panel for HideActiveScreen. A ready bonus gets the collect
        // button; otherwise the countdown runs.
        CurrentActivePnnel = DailyBonusScreen;
        DailyBonusScreen.SetActive(true);
        DissablePannel.SetActive(true);

        if (playerInfo.BonusAvailable)
        {
            TimerText.text = "00:00:00";
            EnableRewardButton();
            EnableTheBonusImage();
        }

        else
        {
            DailyBonusMassageText.text = "Currenty you dont have any bonus to collect.";
            StartCoroutine(RemainingTime());
        }
    }

    public void EnableTheBonusImage()
    {

        // Only the image at BonusIndex is drawn at full alpha, keeping its color. Indices past the
        // list mark nothing.
        for (int i = 0; i < DailyBonusImages.Count; i++)
        {
            if (i == playerInfo.BonusIndex)
                DailyBonusImages[i].color = new Color(DailyBonusImages[i].color.r, DailyBonusImages[i].color.g, DailyBonusImages[i].color.b, 1f);
            else
                DailyBonusImages[i].color = new Color(DailyBonusImages[i].color.r, DailyBonusImages[i].color.g, DailyBonusImages[i].color.b, 0.3f);

        }
    }

    public void DissableTheBonusImage()
    {
        // Dims every bonus image to alpha 0.3 after a collection.
        for (int i = 0; i < DailyBonusImages.Count; i++)
        {
            DailyBonusImages[i].color = new Color(DailyBonusImages[i].color.r, DailyBonusImages[i].color.g, DailyBonusImages[i].color.b, 0.3f);
        }
    }

    public IEnumerator RemainingTime()
    {
        // Counts down to NotificationSec plus DailyBonusInterval minutes while the bonus screen is
        // active. Closing the screen ends the loop without marking the bonus ready.
        bool Iterated = false;
        while (DailyBonusScreen.activeSelf)
        {
            System.TimeSpan Diff = playerInfo.NotificationSec.AddMinutes(playerInfo.DailyBonusInterval) - System.DateTime.Now;

            // A negative remaining time means the interval has already passed.
            if (Diff.Hours < 0 || Diff.Minutes < 0 || Diff.Seconds < 0)
            {
                TimerText.text = "00:00:00";
                playerInfo.BonusAvailable = true;
                Iterated = true;
                break;
            }

            // Parts are not zero-padded and days are not shown: 1 hour 5 minutes 9 seconds reads
            // 1:5:9.
            TimerText.text = Diff.Hours + ":" + Diff.Minutes + ":" + Diff.Seconds;
            yield return new WaitForSeconds(1);

            // The time is checked again after the one second wait, so a countdown that reads
            // exactly zero also marks the bonus ready.
            if (Diff.Hours == 0 && Diff.Minutes == 0 && Diff.Seconds == 0)
            {
                playerInfo.BonusAvailable = true;
                Iterated = true;
                break;
            }
        }

        // Iterated is set only when the time runs out, not when the screen closes, so the reward
        // is offered only then.
        if (Iterated)
        {
            EnableRewardButton();
            EnableTheBonusImage();
        }
    }

    public void EnableRewardButton()
    {
        // Shows the amount at BonusIndex in the current currency and makes the collect button
        // interactable.
        if (playerInfo.Coin)
        {
            DailyBonusMassageText.text = "Your Bonus " + playerInfo.BonusCoins[playerInfo.BonusIndex] + " Coins is ready, you can collect.";
            CollectBonus.interactable = true;
        }

        else
        {
            DailyBonusMassageText.text = "Your Bonus " + playerInfo.BonusGems[playerInfo.BonusIndex] + " Gems is ready, you can collect.";
            CollectBonus.interactable = true;
        }
    }

    public void HideActiveScreen()
    {
        // Needs CurrentActivePnnel to have been set by the settings or daily bonus button.
        CurrentActivePnnel.SetActive(false);
        DissablePannel.SetActive(false);
    }

    public void PurchaseCoins(int i)
    {
        // Needs strictly more gems than the pack price; exactly the price is refused here, while
        // ClickOnBuyCoinThroughGems accepts it.
        if (Global.Instance.TotalGems > ShopGems[i])
        {
            Global.Instance.TotalGems -= ShopGems[i];
            Global.Instance.TotalCoins += ShopCoin[i];
            UpdateCoinAndGems();
        }

        else
        {
            ShowMassageScreen("Not Enough Gems To Purchase The Coin.", "Warning");
        }
    }
    #endregion

    public void ClickOnHomeScreenBackButton()
    {
        // Like the upgrade back button, this acts only while the details panel is in view.
        if (TankDetails.transform.position.x > -200)
        {
            DissableTheUI();
        }

        else
        {

        }
    }

    public void ClickOnUnlockTank()
    {
        // Needs strictly more coins than the price and the previous tank purchased.
        if (Global.Instance.TotalCoins > Global.Instance.TankItemPrice[currentSelectedTank])
        {
            if (!Global.Instance.TankItemPurchesed[currentSelectedTank - 1])
            {
                ShowMassageScreen("Please purchase the previous tank.", "Warning");
                return;
            }
            // The purchase is stored through SetTankPurchaseItem, and the achievement index for
            // tank unlocks goes up by one.
            Global.Instance.TotalCoins -= Global.Instance.TankItemPrice[currentSelectedTank];
            Global.Instance.SetTankPurchaseItem(currentSelectedTank);
            UpdateCoinAndGems();
            // Achivement Code Part 5
            CustomAchivement.Instance.TankUnlockRewardindex++;
            Lock.SetActive(false);
            UnlockButton.SetActive(false);

        }

        else
        {
            OpenCoinShop();
        }
    }

    #region Function For Achivement Screen

    public void ClickOnAchivmentCloseButton()
    {
        // The popup stays open while the collect-all button is still interactable.
        if (!AllRewardCollected())
        {
            ShowMassageScreen("Please, Collect All The Rewards First.", "Warning");
        }

        else
        {
            CustomAchivementScreen.SetActive(false);
        }
    }

    public bool AllRewardCollected()
    {
        // Every reward counts as collected once the collect-all button on AchivementController is
        // non-interactable.
        return !AchivementController.Instance.CollectAllRewardButton.interactable;
    }
    #endregion
    public void ClickOnWatchVideo(string parent)
    {
        // The reward callback is replaced, not added to, so only the latest press's handler pays
        // the 50 coins.
        GoogleMobileAdsDemoScript.Instance.rewardEvent = delegate ()
        {
            Global.Instance.TotalCoins += 50;
            UpdateCoinAndGems();
        };

        // Loads the VideoPannel prefab from Resources, parents it under the object whose name is
        // passed in, and sets its title and instruction texts.
        GameObject Video = (GameObject)Instantiate(Resources.Load("VideoPannel"));
        Video.transform.SetParent(GameObject.Find(parent).transform);
        Video.GetComponent<WatchVideoPannelController>().Instructionmessage = "Watch full video and get 50 free coins.";
        Video.GetComponent<WatchVideoPannelController>().TitleMessage = "Free Coins";
    }

    public void ClickOnBuyCoinThroughGems(int gem)
    {
        // Equal gems are enough here. The message is set before the balances change, but all of it
        // happens in the same frame.
        if (Global.Instance.TotalGems < ShopGems[gem])
        {
            ShowMassageScreen("You Dont Have Enough Gem To Purchase Coin.", "Warning");
            return;
        }

        else
        {
            ShowMassageScreen("Congratulations You Have Purchase " + ShopCoin[gem] + " Coins.", "Congratulations");
            Global.Instance.TotalGems -= ShopGems[gem];
            Global.Instance.TotalCoins += ShopCoin[gem];
            UpdateCoinAndGems();
        }
    }

    // === For Checking The Rate app === // 

    private void Update()
    {
        // Escape does nothing while a feature tab has Barrier up. Otherwise the rate panel opens
        // only if CheckRateApp approves.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Barrier.activeSelf)
            {
            }
            else
            {
                if (CheckRateApp() == true)
                {
                    RateApp();
                }
            }
        }
    }

    public bool CheckRateApp()
    {
        bool valid = false;
        int count = 0;
        // Counts active children of the object named Canvas and returns true only when exactly
        // three are active. For example, two or four active panels return false.
        foreach (Transform child in GameObject.Find("Canvas").transform)
        {
            if (child.gameObject.activeSelf)
            {
                count++;
            }

            if (count > 3)
            {
                valid = false;
                break;
            }
        }
        if (count == 3)
        {
            valid = true;
        }
        return valid;
    }

    #region Set Helth Progress Values
    public void GenerateHelthProgressText()
    {
        print("Set text =====>>>>>");
        for (int i = 0; i < HelthPercentage.Count; i++)
        {
            // Integer percentage of health item i against item 4: with amounts 50 and 200, item i
            // shows 25%. A zero HelthAmount[4] would throw.
            int p = (100 * Global.Instance.helthItems[currentSelectedTank].HelthAmount[i]) / Global.Instance.helthItems[currentSelectedTank].HelthAmount[4];
            HelthPercentage[i].text = p + "%";
        }
    }

    public void ClearHelthPercentageText()
    {
        // Empties every percentage label so tabs other than health show none.
        for (int i = 0; i < HelthPercentage.Count; i++)
        {
            HelthPercentage[i].text = string.Empty;
        }
    }
    #endregion
}
