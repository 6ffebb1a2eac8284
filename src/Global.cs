/*
 * Keeps the player's progress, settings and shop state for a tank game in PlayerPrefs, and exposes
 * them through one object that survives scene loads. Scalar values such as coins, current level
 * and sound are properties that read or write PlayerPrefs on every access, so they hold nothing in
 * memory. Shop items take their sprites and prices from Inspector-filled lists or struct arrays.
 * Their purchased and equipped flags are loaded from PlayerPrefs into those lists in Start and
 * written back one slot at a time by the Set methods. Awake settles the single instance first;
 * Start then loads every list and, on the first run only, grants and saves the starting items and
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;

public class Global : MonoBehaviour
{

  /// <summary>
  /// Player_Type saves these as 0 to 4 in declaration order through an explicit switch, not by
  /// casting the enum.
  /// </summary>
  public enum PlayerType
  {
    SingleFire,
    DoubleFire,
    MissileFire,
    FollowFire,
    LaserFire
  }

  /// <summary>
  /// The enum values are 0 and 1, but PlayerController saves them inverted.
  /// </summary>
  public enum Controller
  {
    DoubleJoyStickFire,
    SingleJoyStickFire
  }


  /// <summary>
  /// Index into the per-tank arrays used by TankHelthItemIndex. It is held in memory only, unlike
  /// CurrentSelectedTank, which is saved.
  /// </summary>
  public int SelectedTank = 0;
  public static Global Instance { get; private set; }
  public bool Introduction
  {
    // True only on levels 0, 2, 4, 5, 10, 15 and 25, and only while their IntroDone key is 0 or
    // missing. For example, currentlevel 10 with no IntroDone10 key gives true; after Introduction
    // is set to false, IntroDone10 holds 1 and this gives false.
    get { return (currentlevel == 0 || currentlevel == 2 || currentlevel == 4 || currentlevel == 5 || currentlevel == 10 || currentlevel == 15 || currentlevel == 25) && PlayerPrefs.GetInt("IntroDone" + currentlevel, 0) == 0; }
    // Saves the inverse of the value, so false marks the intro as done. The key uses whatever
    // currentlevel is at the moment of the call.
    set { PlayerPrefs.SetInt("IntroDone" + currentlevel, value ? 0 : 1); }
  }



  public int CurrentSelectedTank
  {
    get { return PlayerPrefs.GetInt("CurrentSelectedTank", 0); }
    set { PlayerPrefs.SetInt("CurrentSelectedTank", value); }
  }
  public List<Sprite> TankItemSprite = new List<Sprite>();
  public List<int> TankItemPrice = new List<int>();
  public List<bool> TankItemPurchesed = new List<bool>();
  public List<bool> TankItemEquipped = new List<bool>();
  /// <summary>
  /// Appends one flag per slot 0–4 in order, so list index i matches key suffix i. Any nonzero
  /// saved value counts as true. Callers may index the list only after this has run.
  /// </summary>
  public void UpdateTankPurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      TankItemPurchesed.Add((PlayerPrefs.GetInt("TankItemPurchesed" + i, 0) == 0) ? false : true);
    }
  }
  /// <summary>
  /// Unlike the other shop setters, this writes both PlayerPrefs and the list. The list must
  /// already be filled, or the index throws.
  /// </summary>
  public void SetTankPurchaseItem(int i)
  {
    PlayerPrefs.SetInt("TankItemPurchesed" + i, 1);
    TankItemPurchesed[i] = true;
  }

  public void UpdateTankEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      TankItemEquipped.Add((PlayerPrefs.GetInt("TankItemEquipped" + i, 0) == 0) ? false : true);
    }
  }
  /// <summary>
  /// Clears the first slot whose saved flag is 1, in both PlayerPrefs and the list, then equips
  /// slot i. If at most one slot was equipped beforehand, exactly one is afterwards. Passing the
  /// already equipped slot clears it and sets it again.
  /// </summary>
  public void SetTankEquippedItem(int i)
  {

    for (int j = 0; j < 5; j++)
    {
      // Reads the saved flag, not the list, so the list and PlayerPrefs must agree for the right
      // slot to be cleared.
      if (PlayerPrefs.GetInt("TankItemEquipped" + j, 0) == 1)
      {
        TankItemEquipped[j] = false;
        PlayerPrefs.SetInt("TankItemEquipped" + j, 0);
        break;
      }
    }
    TankItemEquipped[i] = true;
    PlayerPrefs.SetInt("TankItemEquipped" + i, 1);
  }


  public List<Sprite> BombItemSprite = new List<Sprite>();
  public List<int> BombItemPrice = new List<int>();
  public List<bool> BombItemPurchesed = new List<bool>();
  public List<bool> BombItemEquipped = new List<bool>();
  public void UpdateBombPurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      BombItemPurchesed.Add((PlayerPrefs.GetInt("BombItemPurchesed" + i, 0) == 0) ? false : true);
    }
  }
  /// <summary>
  /// Saves whatever BombItemPurchesed[i] already holds, so the caller changes the list first. The
  /// Bomb, Missile and Defence setters below all follow this pattern.
  /// </summary>
  public void SetBombPurchaseItem(int i)
  {
    PlayerPrefs.SetInt("BombItemPurchesed" + i, BombItemPurchesed[i] ? 1 : 0);
  }

  public void UpdateBombEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      BombItemEquipped.Add((PlayerPrefs.GetInt("BombItemEquipped" + i, 0) == 0) ? false : true);
    }
  }
  public void SetBombEquippedItem(int i)
  {
    PlayerPrefs.SetInt("BombItemEquipped" + i, BombItemEquipped[i] ? 1 : 0);
  }

  public List<Sprite> MissileItemSprite = new List<Sprite>();
  public List<int> MissileItemPrice = new List<int>();
  public List<bool> MissileItemPurchesed = new List<bool>();
  public List<bool> MissileItemEquipped = new List<bool>();
  public void UpdateMissilePurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      MissileItemPurchesed.Add((PlayerPrefs.GetInt("MissileItemPurchesed" + i, 0) == 0) ? false : true);
    }
  }
  public void SetMissilePurchaseItem(int i)
  {
    PlayerPrefs.SetInt("MissileItemPurchesed" + i, MissileItemPurchesed[i] ? 1 : 0);
  }

  public void UpdateMissileEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      MissileItemEquipped.Add((PlayerPrefs.GetInt("MissileItemEquipped" + i, 0) == 0) ? false : true);
    }
  }
  public void SetMissileEquippedItem(int i)
  {
    PlayerPrefs.SetInt("MissileItemEquipped" + i, MissileItemEquipped[i] ? 1 : 0);
  }

  public List<Sprite> DefenceItemSprite = new List<Sprite>();
  public List<int> DefenceItemPrice = new List<int>();
  public List<bool> DefenceItemPurchesed = new List<bool>();
  public List<bool> DefenceItemEquipped = new List<bool>();
  public void UpdateDefencePurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      DefenceItemPurchesed.Add((PlayerPrefs.GetInt("DefenceItemPurchesed" + i, 0) == 0) ? false : true);
    }
  }
  public void SetDefencePurchaseItem(int i)
  {
    PlayerPrefs.SetInt("DefenceItemPurchesed" + i, DefenceItemPurchesed[i] ? 1 : 0);
  }

  public void UpdateDefenceEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      DefenceItemEquipped.Add((PlayerPrefs.GetInt("DefenceItemEquipped" + i, 0) == 0) ? false : true);
    }
  }
  public void SetDefenceEquippedItem(int i)
  {
    PlayerPrefs.SetInt("DefenceItemEquipped" + i, DefenceItemEquipped[i] ? 1 : 0);
  }

  /// <summary>
  /// Per-tank group of upgrade slots. Sprites, textures, prices and damage amounts come from the
  /// Inspector, while Purchesed and Equipped are rebuilt from PlayerPrefs.
  /// </summary>
  [System.Serializable]
  public struct TankDamageItem
  {
    public List<Sprite> TankDamageSprite;
    public List<Texture> TankDamageTexture;
    public List<int> Price;
    public List<bool> Purchesed;
    public List<bool> Equipped;
    public List<int> DamageAmount;
  }
  /// <summary>
  /// Indexed by tank 0–4, so the Inspector array needs at least five elements or the load loops
  /// throw.
  /// </summary>
  public TankDamageItem[] tankDamageItems;

  public void UpdateTankDamagePurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {

      // Replaces the list on each call. Assigning through the array index changes the stored
      // element itself, because array elements of a struct type are variables rather than copies.
      tankDamageItems[i].Purchesed = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        // The key is the base name followed by the tank digit and then the slot digit; for
        // example, tank 2, slot 3 gives TankDamageItemPurchesed23. With both indices in 0–4, every
        // pair gets its own key.
        tankDamageItems[i].Purchesed.Add((PlayerPrefs.GetInt("TankDamageItemPurchesed" + i + "" + j, 0) == 0) ? false : true);
      }
    }
  }
  /// <summary>
  /// Saves the flag already held in the list; the saved value stays unchanged unless the caller
  /// updated the list first.
  /// </summary>
  public void SetTankDamagePurchaseItem(int i, int j)
  {
    PlayerPrefs.SetInt("TankDamageItemPurchesed" + i + "" + j, tankDamageItems[i].Purchesed[j] ? 1 : 0);
  }

  public void UpdateTankDamageEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      tankDamageItems[i].Equipped = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        tankDamageItems[i].Equipped.Add((PlayerPrefs.GetInt("TankDamageItemEquipped" + i + "" + j, 0) == 0) ? false : true);
      }
    }

  }
  /// <summary>
  /// A single saved slot index shared by all tanks. SetTankDamageEquippedItem overwrites it with
  /// the last slot equipped on any tank.
  /// </summary>
  public int TankDamageItemIndex
  {
    get { return PlayerPrefs.GetInt("TankDamageItemIndex", 0); }
    set { PlayerPrefs.SetInt("TankDamageItemIndex", value); }
  }
  public void SetTankDamageEquippedItem(int i, int j)
  {
    PlayerPrefs.SetInt("TankDamageItemEquipped" + i + "" + j, tankDamageItems[i].Equipped[j] ? 1 : 0);
    TankDamageItemIndex = j;
  }

  [System.Serializable]
  public struct ExtraWeapon
  {
    public List<Sprite> WeaponSprite;
    public List<int> Price;
    public List<bool> Purchesed;
    public List<bool> Equipped;
    public List<Texture> ExtraWeaponTexture;
  }
  public ExtraWeapon[] extraWeapons;

  public void UpdateExtraWeaponPurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      extraWeapons[i].Purchesed = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        extraWeapons[i].Purchesed.Add((PlayerPrefs.GetInt("ExtraWeaponItemPurchesed" + i + "" + j, 0) == 0) ? false : true);
      }
    }
  }
  public void SetTankExtraWeaponPurchaseItem(int i, int j)
  {
    PlayerPrefs.SetInt("ExtraWeaponItemPurchesed" + i + "" + j, extraWeapons[i].Purchesed[j] ? 1 : 0);
  }

  /// <summary>
  /// Same layout and two-digit key scheme as the damage items, under the ExtraWeaponItem key names.
  /// </summary>
  public void UpdateExtraWeaponEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      extraWeapons[i].Equipped = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        extraWeapons[i].Equipped.Add((PlayerPrefs.GetInt("ExtraWeaponItemEquipped" + i + "" + j, 0) == 0) ? false : true);
      }
    }

  }
  public void SetExtraWeaponEquippedItem(int i, int j)
  {
    PlayerPrefs.SetInt("ExtraWeaponItemEquipped" + i + "" + j, extraWeapons[i].Equipped[j] ? 1 : 0);
  }
  [System.Serializable]
  public struct HelthItems
  {
    public List<Sprite> HelthSprite;
    public List<int> Price;
    public List<bool> Purchesed;
    public List<bool> Equipped;
    public List<int> HelthAmount;
  }
  public HelthItems[] helthItems;
  public void UpdateHelthPurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      helthItems[i].Purchesed = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        helthItems[i].Purchesed.Add((PlayerPrefs.GetInt("HelthItemPurchesed" + i + "" + j, 0) == 0) ? false : true);
      }
    }
  }
  public void SetHelthPurchaseItem(int i, int j)
  {
    PlayerPrefs.SetInt("HelthItemPurchesed" + i + "" + j, helthItems[i].Purchesed[j] ? 1 : 0);
  }

  public void UpdateHelthEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      helthItems[i].Equipped = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        helthItems[i].Equipped.Add((PlayerPrefs.GetInt("HelthItemEquipped" + i + "" + j, 0) == 0) ? false : true);
      }
    }
  }
  /// <summary>
  /// Returns the first equipped health slot of SelectedTank, or 0 when none is equipped, so 0 means
  /// either slot 0 or no slot. For example, flags false, false, true, true, false give 2.
  /// </summary>
  public int TankHelthItemIndex
  {
    get
    {
      int a = 0;
      for (int p = 0; p < 5; p++)
      {
        if (helthItems[SelectedTank].Equipped[p])
        {
          a = p;
          break;
        }
      }
      return a;
    }
  }
  /// <summary>
  /// Slot j is written from the list; the caller saves each slot it changes in memory.
  /// </summary>
  public void SetHelthEquippedItem(int i, int j)
  {
    PlayerPrefs.SetInt("HelthItemEquipped" + i + "" + j, helthItems[i].Equipped[j] ? 1 : 0);
  }

  [System.Serializable]
  public struct MovementSpeedItems
  {
    public List<Sprite> movementSprite;
    public List<Texture> MovementSpeedTexture;
    public List<int> Price;
    public List<bool> Purchesed;
    public List<bool> Equipped;
    public List<int> SpeedAmount;
  }
  public MovementSpeedItems[] movementSpeedItems;
  public void UpdateMovementSpeedPurchaseItem()
  {
    for (int i = 0; i < 5; i++)
    {
      movementSpeedItems[i].Purchesed = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        movementSpeedItems[i].Purchesed.Add((PlayerPrefs.GetInt("MovementSpeedItemsPurchesed" + i + "" + j, 0) == 0) ? false : true);

      }
    }
  }
  public void SetMovementSpeedPurchaseItem(int i, int j)
  {
    PlayerPrefs.SetInt("MovementSpeedItemsPurchesed" + i + "" + j, movementSpeedItems[i].Purchesed[j] ? 1 : 0);
  }

  /// <summary>
  /// Same per-tank, per-slot loading as the damage items, under the MovementSpeedItems key names.
  /// </summary>
  public void UpdateMovementSpeedEquippedItem()
  {
    for (int i = 0; i < 5; i++)
    {
      movementSpeedItems[i].Equipped = new List<bool>();
      for (int j = 0; j < 5; j++)
      {
        movementSpeedItems[i].Equipped.Add((PlayerPrefs.GetInt("MovementSpeedItemsEquipped" + i + "" + j, 0) == 0) ? false : true);
      }
    }
  }
  public void SetMovementSpeedEquippedItem(int i, int j)
  {
    PlayerPrefs.SetInt("MovementSpeedItemsEquipped" + i + "" + j, movementSpeedItems[i].Equipped[j] ? 1 : 0);
  }

  /// <summary>
  /// Star and Lock are loaded by UpdateLevel; the enemy counts come only from the Inspector.
  /// </summary>
  [System.Serializable]
  public struct Levels
  {
    public int Star;
    public bool Lock;

    public int SingleFireEnemy;
    public int DoubleFireEnemy;
    public int MissileFireEnemy;
    public int FollowFireEnemy;
    public int LaserFireEnemy;
    public int CanonTowerEnemy;
    public int ScifiTurrentEnemy;
  }
  public Levels[] levels;

  public void UpdateLevel()
  {
    for (int i = 0; i < levels.Length; i++)
    {
      // The saved value is inverted: a missing or 0 key means locked and 1 means unlocked. Every
      // level therefore starts locked until SetLevelLockData saves 1 for it.
      levels[i].Lock = PlayerPrefs.GetInt("levellock" + i, 0) == 0;
      levels[i].Star = PlayerPrefs.GetInt("Star" + i, 0);
    }
  }
  public void SetLevelStarData(int i)
  {
    PlayerPrefs.SetInt("Star" + i, levels[i].Star);
  }
  public void SetLevelLockData(int i)
  {
    // Reads the lock from entry i capped at 48 but saves it under key i; for example, i = 50 saves
    // entry 48's state as levellock50. Any i of 48 or more therefore needs at least 49 entries.
    PlayerPrefs.SetInt("levellock" + i, levels[i >= 48 ? 48 : i].Lock ? 0 : 1);
  }

  public Controller PlayerController
  {
    // A saved 0, which is also the default, reads as enum value 1 (SingleJoyStickFire); any other
    // saved value reads as DoubleJoyStickFire. The setter writes the matching inverse, so a value
    // read back equals the value set.
    get { return (Controller)((PlayerPrefs.GetInt("ControllerType", 0) == 0) ? 1 : 0); }
    set { PlayerPrefs.SetInt("ControllerType", value == Controller.SingleJoyStickFire ? 0 : 1); }
  }
  public int currentlevel
  {
    // Defaults to 1 when nothing is saved. The result also selects which IntroDone key
    // Introduction uses.
    get { return PlayerPrefs.GetInt("currentlevel", 1); }
    set { PlayerPrefs.SetInt("currentlevel", value); }
  }
  public bool Bomb
  {
    get { return (PlayerPrefs.GetInt("Bomb", 0) == 0) ? false : true; }
    set { PlayerPrefs.SetInt("Bomb", value ? 1 : 0); }
  }
  public bool Missile
  {
    get { return (PlayerPrefs.GetInt("Missile", 0) == 0) ? false : true; }
    set { PlayerPrefs.SetInt("Missile", value ? 1 : 0); }
  }
  public bool Defence
  {
    get { return (PlayerPrefs.GetInt("Defence", 0) == 0) ? false : true; }
    set { PlayerPrefs.SetInt("Defence", value ? 1 : 0); }
  }
  public int TotalCoins
  {
    // A new player starts with 500 coins, because that is the default when the key is missing.
    get { return PlayerPrefs.GetInt("TotalCoin", 500); }
    set { PlayerPrefs.SetInt("TotalCoin", value); }
  }
  public int TotalGems
  {
    get { return PlayerPrefs.GetInt("TotalGems", 0); }
    set { PlayerPrefs.SetInt("TotalGems", value); }
  }

  public bool Sound
  {
    // Sound and Music both default to on when no value is saved.
    get { return (PlayerPrefs.GetInt("Sound", 1) == 0) ? false : true; }
    set { PlayerPrefs.SetInt("Sound", value ? 1 : 0); }
  }
  public bool Music
  {
    get { return (PlayerPrefs.GetInt("Music", 1) == 0) ? false : true; }
    set { PlayerPrefs.SetInt("Music", value ? 1 : 0); }
  }
  public PlayerType Player_Type
  {
    get
    {
      // Saved values 0–3 map to the first four types; 4 or any other value gives LaserFire.
      switch (PlayerPrefs.GetInt("Player_Type", 0))
      {
        case 0:
          return PlayerType.SingleFire;
        case 1:
          return PlayerType.DoubleFire;
        case 2:
          return PlayerType.MissileFire;
        case 3:
          return PlayerType.FollowFire;
        default:
          return PlayerType.LaserFire;
      }
    }
    set
    {
      switch (value)
      {
        case PlayerType.SingleFire:
          PlayerPrefs.SetInt("Player_Type", 0);
          break;
        case PlayerType.DoubleFire:
          PlayerPrefs.SetInt("Player_Type", 1);
          break;
        case PlayerType.MissileFire:
          PlayerPrefs.SetInt("Player_Type", 2);
          break;
        case PlayerType.FollowFire:
          PlayerPrefs.SetInt("Player_Type", 3);
          break;
        case PlayerType.LaserFire:
          PlayerPrefs.SetInt("Player_Type", 4);
          break;
      }
    }
  }
  public string Product_20gems_Price
  {
    // Kept as text and read as "0" until a caller stores a price string.
    get { return PlayerPrefs.GetString("Product_20gems_Price", "0"); }
    set { PlayerPrefs.SetString("Product_20gems_Price", value); }
  }
  public string Product_50gems_Price
  {
    get { return PlayerPrefs.GetString("Product_50gems_Price", "0"); }
    set { PlayerPrefs.SetString("Product_50gems_Price", value); }
  }
  public string Product_100gems_Price
  {
    get { return PlayerPrefs.GetString("Product_100gems_Price", "0"); }
    set { PlayerPrefs.SetString("Product_100gems_Price", value); }
  }
  public string Product_250gems_Price
  {
    get { return PlayerPrefs.GetString("Product_250gems_Price", "0"); }
    set { PlayerPrefs.SetString("Product_250gems_Price", value); }
  }
  public string Product_SuperOffer_Price
  {
    get { return PlayerPrefs.GetString("Product_SuperOffer_Price", "0"); }
    set { PlayerPrefs.SetString("Product_SuperOffer_Price", value); }
  }
  public int RemainingSpinner
  {
    // Defaults to one spin when nothing is saved.
    get { return PlayerPrefs.GetInt("RemainingSpinner", 1); }
    set { PlayerPrefs.SetInt("RemainingSpinner", value); }
  }

  void Start()
  {
    // Runs the Firebase dependency check asynchronously. Once the check finishes, the continuation
    // saves 1 or 0 in FireBaseSetup, which may be after the rest of Start has run.
    Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
    {
      Firebase.DependencyStatus dependencyStatus = task.Result;
      if (dependencyStatus == Firebase.DependencyStatus.Available)
      {
        PlayerPrefs.SetInt("FireBaseSetup", 1);
      }
      else
      {
        PlayerPrefs.SetInt("FireBaseSetup", 0);
      }
    });

    // Every list must be filled before the first-run block below, which writes into slot 0 of
    // these lists and calls setters that index them.
    UpdateTankPurchaseItem();
    UpdateTankEquippedItem();
    UpdateBombPurchaseItem();
    UpdateBombEquippedItem();
    UpdateMissilePurchaseItem();
    UpdateMissileEquippedItem();
    UpdateDefencePurchaseItem();
    UpdateDefenceEquippedItem();
    UpdateTankDamagePurchaseItem();
    UpdateTankDamageEquippedItem();
    UpdateExtraWeaponPurchaseItem();
    UpdateExtraWeaponEquippedItem();
    UpdateHelthPurchaseItem();
    UpdateHelthEquippedItem();
    UpdateMovementSpeedPurchaseItem();
    UpdateMovementSpeedEquippedItem();
    UpdateLevel();

    // Runs on the first launch only, detected by IsFirstTime being 0 or missing. The flag is set
    // inside, so later launches skip this block.
    if (PlayerPrefs.GetInt("IsFirstTime", 0) == 0)
    {
      // Saves the time one day from now as a string in the current culture's format.
      PlayerPrefs.SetString("DailyBonusStartTime", System.DateTime.Now.AddDays(1).ToString());
      
      // Schedules a local notification 86400 seconds, one day, from now.
      NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(86400), " " + Application.productName, "It's been so long since you have played " + Application.productName + " Tap here to play now ", new Color(0, 0.6f, 1), NotificationIcon.Event);

      PlayerPrefs.SetInt("IsFirstTime", 1);
      // Tank 0 is bought and equipped. On a first run SetTankEquippedItem finds nothing to clear,
      // so only slot 0 ends up equipped.
      SetTankPurchaseItem(0);
      SetTankEquippedItem(0);

      // Unlocks level 0 with zero stars; Lock false is saved as 1.
      levels[0].Lock = false;
      levels[0].Star = 0;
      SetLevelLockData(0);
      SetLevelStarData(0);

      // For each of the five tanks, slot 0 of damage, speed and health is marked bought and
      // equipped in the lists, then saved, since these setters copy from the lists. The damage
      // setter also saves 0 as TankDamageItemIndex.
      for (int i = 0; i < 5; i++)
      {
        tankDamageItems[i].Purchesed[0] = true;
        tankDamageItems[i].Equipped[0] = true;

        movementSpeedItems[i].Purchesed[0] = true;
        movementSpeedItems[i].Equipped[0] = true;

        SetTankDamagePurchaseItem(i, 0);
        SetTankDamageEquippedItem(i, 0);

        SetMovementSpeedPurchaseItem(i, 0);
        SetMovementSpeedEquippedItem(i, 0);

        helthItems[i].Purchesed[0] = true;
        helthItems[i].Equipped[0] = true;
        SetHelthPurchaseItem(i, 0);
        SetHelthEquippedItem(i, 0);
      }
    }
  }
  void Awake()
  {
    // Counts every active object tagged Global, this one included. More than one means another
    // copy already exists, so this object is destroyed.
    GameObject[] obj = GameObject.FindGameObjectsWithTag("Global");
    if (obj.Length > 1)
    {
      Destroy(gameObject);
    }

    // Only an object that arrives here while Instance is null becomes the instance and is kept
    // across scene loads. Destroy waits until the end of the frame, so a destroyed duplicate still
    // reaches this check.
    if (Instance == null)
    {
      Instance = this;
      DontDestroyOnLoad(this);
    }

  }

}
