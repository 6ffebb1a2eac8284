/*
 * Drives one enemy tank. Each frame it wanders by casting a ray ahead and turning to a random
 * heading near obstacles. Once the game has started, it measures line of sight to the player tank,
 * chases the player within a distance band, turns its turret and fires on a timer according to the
 * chosen FireType. Shared fields tie these steps together: hits from Update decides whether Fire
 * shoots, AllowToFire gates the firing coroutine, and LookingForDistance links the wander,
 * collision and turn logic. Damage through SetDamage ends in Destroy, and OnDestroy then updates
 * the level counters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Tanks;
using UnityEngine;
using UnityEngine.UI;

public partial class AIPLayerMovement : MonoBehaviour
{
    /// <summary>
    /// While true, the next ray hit picks a fresh stopping distance. It is cleared once that
    /// distance is picked and set back to true after each turn, so the next obstacle gets a new
    /// one.
    /// </summary>
    public bool LookingForDistance = true;
    /// <summary>
    /// Random distance from the hit object at which the tank turns away; it is compared each frame
    /// against the tank's distance to the hit object's transform.
    /// </summary>
    public float Distance;
    public float movementSpeed = 1.5f;
    public Transform Center;
    public Transform Dir;
    [HideInInspector]
    public Rigidbody EnemyBody;
    public GameObject Tank_UpPart, PlayerTank;
    public bool AllowToFire;
    /// <summary>
    /// Flat distance to the player, measured at height 0.05 so height differences do not count; it
    /// drives the chase and wander bands.
    /// </summary>
    private float distance;
    private float defencedistance;
    public Transform BulletSpawnPoint;
    public GameObject SingleFireBullet, Missile;
    /// <summary>
    /// StartHelth is copied from Helth in Start and is the divisor for the health bar fill.
    /// </summary>
    public float Helth, StartHelth;
    public Image Helthimage;
    public AudioSource BulletFire;
    public GameObject Tank_Destroy;
    public List<GameObject> ExplosionEffects = new List<GameObject>();
    [HideInInspector]
    public bool AllowtoRandomMovement;
    public Slider HelthBar;
    public float Damage;
    public Transform C1, V1;
    public Transform LasetTransform;
    public GameObject LaserDirTarget;
    public GameObject LaserBeam;
    public Vector3 Direction;

    //Set the AI type
    public enum FireType
    {
        Single, Double, Missile, Follow, Laser
    }
    [Header("Set the Fire type")]
    [Space]
    public FireType Fire_Type;
    [Header("Set delay time between two fire")]
    [Space]
    public float Fire_Delay;
    /// <summary>
    /// Hits from the latest ray toward the player. Exactly one hit counts as a clear line, and Fire
    /// reads this array again when the coroutine fires.
    /// </summary>
    private RaycastHit[] hits;
    private RaycastHit[] defancehits;

    //Add Difference type of target
    public enum HitDirection { None, Top, Bottom, Forward, Back, Left, Right };

    //For double fire
    [HideInInspector]
    public bool SetAI;
    [HideInInspector]
    public Transform S1;
    [HideInInspector]
    public Transform E1;
    [HideInInspector]
    public Transform S2;
    [HideInInspector]
    public Transform E2;
    /// <summary>
    /// Holds every object the defence ray crossed on the last frame that had more than one hit; it
    /// is emptied and refilled on each such frame.
    /// </summary>
    public List<GameObject> HitObj = new List<GameObject>();

    //adding defence
    public bool SetUPDefence;
    public GameObject Defence;
    /// <summary>
    /// Count of hits on the latest defence ray.
    /// </summary>
    public int len;

    // Start is called before the first frame update
    void Start()
    {
        SetAI = true;
        AllowtoRandomMovement = true;
        EnemyBody = GetComponent<Rigidbody>();
        // The player tank is looked up by scene object name, and Update repeats the lookup while
        // it is null.
        PlayerTank = GameObject.Find("CompleteTank");
        StartHelth = Helth;
        //Setup the Double Fire
        if (Fire_Type == FireType.Double)
        {
            // Double fire needs the barrel start and end transforms at children 3 to 6 of the
            // first child. DoubleFire shoots along S1 to E1 and S2 to E2, so it relies on these
            // being set here.
            S1 = gameObject.transform.GetChild(0).GetChild(3).transform;
            E1 = gameObject.transform.GetChild(0).GetChild(4).transform;
            S2 = gameObject.transform.GetChild(0).GetChild(5).transform;
            E2 = gameObject.transform.GetChild(0).GetChild(6).transform;
        }

    }
    void Update()
    {
        // Nothing moves, aims or fires while the map view is shown.
        if (TextFileReader.instance.MapView.activeSelf == true)
        {
            return;
        }
        // Keeps the health bar turned toward the main camera.
        HelthBar.transform.LookAt(Camera.main.transform);
        if (AllowtoRandomMovement)
        {

            // Wandering casts a 200-unit ray from Center through Dir, and the tank only advances
            // on frames where that ray hits something.
            Direction = Dir.position - Center.position;
            RaycastHit hit;
            if (Physics.Raycast(Center.position, Direction, out hit, 200.0f))
            {

                // The offset from the hit object's centre to the hit point is truncated toward
                // zero to two decimals (for example, 1.4999 becomes 1.49) before GetDirection
                // classifies which side was hit.
                float x_diff = ((int)((hit.collider.gameObject.transform.position.x - hit.point.x) * 100)) / 100.0f;
                float z_diff = ((int)((hit.collider.gameObject.transform.position.z - hit.point.z) * 100)) / 100.0f;
                HitDirection hitdir = GetDirection(x_diff, z_diff);
                // GetDirection always returns one of the four sides, so every hit enters this
                // block.
                if (hitdir == HitDirection.Left || hit.collider.CompareTag("Enemy") || hitdir == HitDirection.Right
                    || hitdir == HitDirection.Back || hitdir == HitDirection.Forward)
                {
                    if (LookingForDistance)
                    {
                        LookingForDistance = false;
                        // MoveToWards picks a random stop distance between 0.5 and the current
                        // distance to the hit object; for an object 12 units away, that is 0.5 to
                        // 12.
                        Distance = MoveToWards(Vector3.Distance(transform.position, hit.transform.position), hitdir);
                    }
                    // Once the tank is within that distance, it turns to a random yaw chosen for
                    // the side it faced and re-arms the distance pick for the next hit.
                    if (Vector3.Distance(transform.position, hit.transform.position) <= Distance)
                    {
                        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, GetRandomAngle(hitdir), transform.eulerAngles.z);
                        LookingForDistance = true;
                    }
                }

                // MovePosition moves the Rigidbody forward at movementSpeed units per second, so
                // 1.5 gives 0.025 per frame at 60 frames per second.
                EnemyBody.MovePosition(transform.position + transform.forward * Time.deltaTime * movementSpeed);
            }
        }
        // Chasing, defence tracking and firing happen only once the game has started.
        if (PlayerData.game == PlayerData.GameState.GameStart)
        {
            // The player tank is re-resolved each frame until it is found, so a player tank that
            // appears later is picked up.
            if (PlayerTank == null)
            {
                PlayerTank = GameObject.Find("CompleteTank");
            }
            //Looking for the defence
            if (Defence != null)
            {
                // The defence check works in the flat plane at height 1.2, with a ray from this
                // tank toward the defence as long as the distance between them.
                defencedistance = Vector3.Distance(new Vector3(transform.position.x, 1.2f, transform.position.z),
                                    new Vector3(Defence.transform.position.x, 1.2f, Defence.transform.position.z));
                Vector3 DefenceDir = new Vector3(Defence.transform.position.x, transform.position.y, Defence.transform.position.z)
                                - transform.position;
                defancehits = Physics.RaycastAll(new Vector3(transform.position.x, 1.2f, transform.position.z), new Vector3(DefenceDir.x, 0, DefenceDir.z), defencedistance);
                len = defancehits.Length;
                Debug.DrawRay(new Vector3(transform.position.x, 1.2f, transform.position.z), new Vector3(DefenceDir.x, 0, DefenceDir.z), Color.red, defencedistance);

                // A single hit on that segment registers this tank as a defence target. Any other
                // count removes it and records the hit objects in HitObj.
                if (defancehits.Length == 1)
                {
                    Defence.GetComponent<HandleDefence>().AddTarget(this.gameObject);
                }
                else
                {

                    Defence.GetComponent<HandleDefence>().RemoveTarget(this.gameObject);
                    HitObj.Clear();
                    for (int i = 0; i < len; i++)
                    {

                        HitObj.Add(defancehits[i].transform.gameObject);

                    }




                }
            }
            // Player distance and the sight ray are taken at height 0.05. The ray is cut to the
            // flat distance, so objects beyond the player are not counted.
            distance = Vector3.Distance(new Vector3(transform.position.x, 0.05f, transform.position.z),
                                        new Vector3(PlayerTank.transform.position.x, 0.05f, PlayerTank.transform.position.z));
            Vector3 dir = new Vector3(PlayerTank.transform.position.x, 0.05f, PlayerTank.transform.position.z)
                            - new Vector3(transform.position.x, 0.05f, transform.position.z);
            Debug.DrawLine(new Vector3(PlayerTank.transform.position.x, 0.05f, PlayerTank.transform.position.z),
                                        new Vector3(transform.position.x, 0.05f, transform.position.z));
            hits = Physics.RaycastAll(new Vector3(transform.position.x, 0.05f, transform.position.z),
                                    new Vector3(dir.x, 0.05f, dir.z), distance);

            // Distance bands: for 10 < d ≤ 25 the tank stops wandering so it can chase, for d > 25
            // it resumes wandering, and for d ≤ 10 it keeps the previous mode. For example, 18
            // chases, 30 wanders, and 8 keeps whatever it was doing.
            if (distance <= 25f && distance > 10f)
            {
                AllowtoRandomMovement = false;
            }
            else if (distance > 25f)
            {
                AllowtoRandomMovement = true;
            }
            // Missile tanks skip the sight check and always aim and fire; all other types act only
            // when the player ray has a single hit.
            if (Fire_Type != FireType.Missile)
            {
                if (hits.Length == 1)
                {
                    // While the player is in sight, the tank is listed once in the player's
                    // FollowFireEnemies, and it is removed again when sight is lost.
                    if (!PlayerTank.GetComponent<Tanks.FireBullet>().FollowFireEnemies.Contains(this.gameObject))
                    {
                        PlayerTank.GetComponent<Tanks.FireBullet>().FollowFireEnemies.Add(this.gameObject);
                    }
                    if (!AllowtoRandomMovement)
                    {
                        // Chasing closes in at 2.5 units per second and faces the player by yaw
                        // only, since the look target keeps this tank's own height.
                        transform.position = Vector3.MoveTowards(transform.position, PlayerTank.transform.position, 2.5f * Time.deltaTime);
                        transform.LookAt(new Vector3(PlayerTank.transform.position.x, transform.position.y, PlayerTank.transform.position.z));
                    }
                    Tank_UpPart.transform.LookAt(new Vector3(PlayerTank.transform.position.x,
                                                        Tank_UpPart.transform.position.y, PlayerTank.transform.position.z));
                    // AllowToFire acts as a lock: it is set before the coroutine starts and
                    // cleared by the coroutine, so only one firing cycle runs at a time.
                    if (!AllowToFire)
                    {

                        AllowToFire = true;
                        StartCoroutine(FireBullet());
                    }
                }
                else
                {
                    // Without a clear line, the tank goes back to wandering and points its turret
                    // along Dir.
                    AllowtoRandomMovement = true;
                    Tank_UpPart.transform.LookAt(new Vector3(Dir.position.x,
                                                        Tank_UpPart.transform.position.y, Dir.position.z));
                    if (PlayerTank.GetComponent<Tanks.FireBullet>().FollowFireEnemies.Contains(this.gameObject))
                    {
                        PlayerTank.GetComponent<Tanks.FireBullet>().FollowFireEnemies.Remove(this.gameObject);
                    }
                }
            }
            else
            {
                //always look towards player and fire
                Tank_UpPart.transform.LookAt(new Vector3(PlayerTank.transform.position.x,
                                        Tank_UpPart.transform.position.y, PlayerTank.transform.position.z));
                if (!AllowToFire)
                {

                    AllowToFire = true;
                    StartCoroutine(FireBullet());
                }
            }
        }


    }
    /// <summary>
    /// One cycle waits Fire_Delay, fires, then waits Fire_Delay again before unlocking, so shots
    /// are about two delays apart; for example, 2 seconds when Fire_Delay is 1.
    /// </summary>
    IEnumerator FireBullet()
    {
        yield return new WaitForSeconds(Fire_Delay);
        Fire();
        yield return new WaitForSeconds(Fire_Delay);
        AllowToFire = false;
    }
    public void Fire()
    {
        // The sight check is repeated at firing time with the latest hits, so a tank that lost
        // sight during the delay does not shoot; the Missile type fires regardless.
        if (hits.Length == 1 && Fire_Type != FireType.Missile)
        {
            switch (Fire_Type)
            {
                case FireType.Single:
                    SingleFire();
                    break;
                case FireType.Double:
                    DoubleFire();
                    break;
                case FireType.Follow:
                    FollowFire();
                    break;
                case FireType.Laser:
                    LaserFire();
                    break;
            }
        }
        else if (Fire_Type == FireType.Missile)
        {
            MissileFire();
        }

    }
    public void SingleFire()
    {

        // Direction is not normalized, so the launch force scales with the Center-to-spawn-point
        // offset; an offset of length 2 gives an acceleration of 300.
        Direction = BulletSpawnPoint.position - Center.position;
        GameObject Bullet = Instantiate(SingleFireBullet);
        Bullet.transform.position = BulletSpawnPoint.position;
        Bullet.transform.rotation = Quaternion.LookRotation(Direction);
        Bullet.GetComponent<Rigidbody>().AddForce(Direction * 150f, ForceMode.Acceleration);
        Bullet.GetComponent<BulletMovement>().DirectionVector = Direction;
        Bullet.GetComponent<BulletMovement>().HitCapability = 2;
        Bullet.GetComponent<BulletMovement>().Damage = Damage;

        if (Global.Instance.Sound)
        {
            BulletFire.Play();
        }

    }
    public void DoubleFire()
    {

        // Each barrel shoots from its end point along its own start-to-end vector. Direction is
        // overwritten by the second barrel, and one sound plays for both shots.
        Direction = E1.position - S1.position;
        GameObject Bullet = Instantiate(SingleFireBullet);
        Bullet.transform.position = E1.position;
        Bullet.transform.rotation = Quaternion.LookRotation(Direction);
        Bullet.GetComponent<Rigidbody>().AddForce(Direction * 150f, ForceMode.Acceleration);
        Bullet.GetComponent<BulletMovement>().DirectionVector = Direction;
        Bullet.GetComponent<BulletMovement>().HitCapability = 2;
        Bullet.GetComponent<BulletMovement>().Damage = Damage;

        Direction = E2.position - S2.position;
        GameObject Bullet1 = Instantiate(SingleFireBullet);
        Bullet1.transform.position = E2.position;
        Bullet1.transform.rotation = Quaternion.LookRotation(Direction);
        Bullet1.GetComponent<Rigidbody>().AddForce(Direction * 150f, ForceMode.Acceleration);
        Bullet1.GetComponent<BulletMovement>().DirectionVector = Direction;
        Bullet1.GetComponent<BulletMovement>().HitCapability = 2;
        Bullet1.GetComponent<BulletMovement>().Damage = Damage;
        if (Global.Instance.Sound)
        {
            BulletFire.Play();
        }

    }
    public void FollowFire()
    {
        Direction = BulletSpawnPoint.position - Center.position;
        // Follow bullets get no launch force here. They are flagged as following and as checking
        // enemies, with a hit capability of 1 instead of 2.
        GameObject Bullet = Instantiate(SingleFireBullet, BulletSpawnPoint.position, Quaternion.identity);
        Bullet.transform.rotation = Quaternion.LookRotation(Direction);
        Bullet.GetComponent<BulletMovement>().FollowBullet = true;
        Bullet.GetComponent<BulletMovement>().HitCapability = 1;
        Bullet.GetComponent<BulletMovement>().Damage = Damage;
        Bullet.GetComponent<BulletMovement>().CheckEnemy = true;
        if (Global.Instance.Sound)
        {
            BulletFire.Play();
        }
    }
    public void MissileFire()
    {
        // The missile is spawned unrotated at the spawn point, and only its Damage is set here.
        GameObject Bullet = Instantiate(Missile, BulletSpawnPoint.position, Quaternion.identity);
        Bullet.GetComponent<Launcher>().Damage = Damage;
        if (Global.Instance.Sound)
        {
            BulletFire.Play();
        }
    }
    public void LaserFire()
    {
        // The laser starts at LasetTransform, faces LaserDirTarget and is given that object as its
        // target, flagged as enemy fire; no sound is played for it.
        GameObject Laser = Instantiate(LaserBeam);
        Laser.transform.position = LasetTransform.position;
        Laser.transform.rotation = Quaternion.LookRotation(LaserDirTarget.transform.position - LasetTransform.position);
        Laser.GetComponent<EffectSettings>().Target = LaserDirTarget;
        Laser.GetComponent<EffectSettings>().ISEnemy = true;
    }
    /// <summary>
    /// Returns a random stop distance below TotalDistance. The four side directions keep it at
    /// least 0.5, while other values allow 0.
    /// </summary>
    public float MoveToWards(float TotalDistance, HitDirection hitdir)
    {
        if (hitdir == HitDirection.Forward || hitdir == HitDirection.Back || hitdir == HitDirection.Left || hitdir == HitDirection.Right)
        {
            return UnityEngine.Random.Range(0.5f, TotalDistance);
        }
        else
        {
            return UnityEngine.Random.Range(0f, TotalDistance);
        }
    }
    /// <summary>
    /// Integer Range excludes its upper bound, so Forward gives 90 to 269 degrees and Right gives 0
    /// to 179. Back gives 270 to 359 or 0 to 89 with equal chance, and Left or anything else gives
    /// 180 to 359.
    /// </summary>
    public float GetRandomAngle(HitDirection hitdir)
    {
        switch (hitdir)
        {
            case HitDirection.Forward:
                return UnityEngine.Random.Range(90, 270);
            case HitDirection.Right:
                return UnityEngine.Random.Range(0, 180);
            case HitDirection.Back:
                int i = UnityEngine.Random.Range(0, 2);
                if (i == 0)
                {
                    return UnityEngine.Random.Range(270, 360);
                }
                else
                {

                    return UnityEngine.Random.Range(0, 90);
                }
            default:
                return UnityEngine.Random.Range(180, 360);
        }
    }
    public void SetDamage(float damage)
    {
        // Damage is ignored once the game is complete.
        if (!TextFileReader.instance.GameComplete)
        {
            Helth -= damage;
            // The bar shows damage taken as a fraction; with StartHelth 100 and Helth 75 it shows
            // 0.25.
            HelthBar.value = 1 - (Helth / StartHelth);
            if (Helth <= 0)
            {
                // Any one of the explosion prefabs can be picked, since the integer Range upper
                // bound is exclusive.
                Instantiate(ExplosionEffects[UnityEngine.Random.Range(0, ExplosionEffects.Count)],
                    gameObject.transform.position, gameObject.transform.rotation);
                // Tank_Destroy is detached first so it survives the Destroy below and its destroy
                // audio can play; Destroy then runs OnDestroy.
                Tank_Destroy.transform.SetParent(null);
                Tank_Destroy.GetComponent<PlayDestroyAudio>().enabled = true;
                Destroy(gameObject);
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // A wall contact uses the first contact point and the same truncated offsets as Update to
        // pick a side. The tank then turns within the same yaw ranges GetRandomAngle uses and
        // re-arms the distance pick.
        if (collision.collider.CompareTag("Wall"))
        {
            ContactPoint contactPoint = collision.contacts[0];

            float x_diff = ((int)((collision.collider.gameObject.transform.position.x - contactPoint.point.x) * 100)) / 100.0f;
            float z_diff = ((int)((collision.collider.gameObject.transform.position.z - contactPoint.point.z) * 100)) / 100.0f;
            HitDirection hitdir = GetDirection(x_diff, z_diff);
            switch (hitdir)
            {
                case HitDirection.Forward:
                    transform.rotation = Quaternion.Euler(transform.rotation.x, UnityEngine.Random.Range(90, 270), transform.rotation.z);
                    LookingForDistance = true;
                    break;
                case HitDirection.Right:
                    transform.rotation = Quaternion.Euler(transform.rotation.x, UnityEngine.Random.Range(0, 180), transform.rotation.z);
                    LookingForDistance = true;
                    break;
                case HitDirection.Back:
                    int i = UnityEngine.Random.Range(0, 2);
                    if (i == 0)
                    {
                        transform.rotation = Quaternion.Euler(transform.rotation.x, UnityEngine.Random.Range(270, 360), transform.rotation.z);
                    }
                    else
                    {

                        transform.rotation = Quaternion.Euler(transform.rotation.x, UnityEngine.Random.Range(0, 90), transform.rotation.z);
                    }
                    LookingForDistance = true;
                    break;
                case HitDirection.Left:
                    transform.rotation = Quaternion.Euler(transform.rotation.x, UnityEngine.Random.Range(180, 360), transform.rotation.z);
                    LookingForDistance = true;
                    break;
            }
        }
        else if (collision.collider.CompareTag("Enemy") || collision.collider.CompareTag("Player"))
        {
            // Bumping another enemy or the player mirrors the yaw; for example, 30 degrees becomes
            // -30, which is 330.
            transform.rotation = Quaternion.Euler(transform.rotation.x, -transform.rotation.eulerAngles.y, transform.rotation.z);
            LookingForDistance = true;
        }
    }
    public HitDirection GetDirection(float x_diff, float z_diff)
    {
        // Exact matches come first. The truncated offsets are printed with the invariant culture,
        // so the decimal point is always a dot, and they are compared with plus and minus 1.5,
        // checking x before z.
        HitDirection hitDirection = HitDirection.None;
        string x_d = x_diff.ToString(CultureInfo.InvariantCulture);
        string z_d = z_diff.ToString(CultureInfo.InvariantCulture);
        if (x_d == "-1.5")
        {
            hitDirection = HitDirection.Right;
        }
        else if (x_d == "1.5")
        {
            hitDirection = HitDirection.Left;
        }
        else if (z_d == "-1.5")
        {
            hitDirection = HitDirection.Back;
        }
        else if (z_d == "1.5")
        {
            hitDirection = HitDirection.Forward;
        }
        else if (x_diff > 1.5f)
        {
            hitDirection = HitDirection.Left;
        }
        else if (x_diff < -1.5f)
        {
            hitDirection = HitDirection.Right;
        }
        else if (z_diff > 1.5f)
        {
            hitDirection = HitDirection.Forward;
        }
        else
        {
            hitDirection = HitDirection.Back;
        }
        return hitDirection;
    }
    private void OnDestroy()
    {
        // The enemy always leaves the level's enemy list, even while loading.
        TextFileReader.instance.AllEnemies.Remove(this.gameObject);
        // Destroy tallies, the enemy count and the level's completion are skipped while the loading
        // screen is shown.
        if (!TextFileReader.instance.LoadingScreenWorld.activeSelf)
        {
            // Per-type destroy tallies feed CustomAchivement.
            switch (Fire_Type)
            {
                case FireType.Single:
                    {
                        CustomAchivement.Instance.TotalSingleFireTankDestroy += 1;
                    }
                    break;
                case FireType.Double:
                    {
                        CustomAchivement.Instance.TotalDoubleFireTankDestroy += 1;
                    }
                    break;
                case FireType.Missile:
                    {
                        CustomAchivement.Instance.TotalMissileFireTankDestroy += 1;
                    }
                    break;
                case FireType.Follow:
                    {
                        CustomAchivement.Instance.TotalFollowFireTankDestroy += 1;
                    }
                    break;
                case FireType.Laser:
                    {
                        CustomAchivement.Instance.TotalLaserFireTankDestroy += 1;
                    }
                    break;
            }
            // The remaining count drops and the counter display refreshes. When the count reaches
            // zero and no game over panel is showing, the next level starts.
            TextFileReader.instance.TotalEnemy -= 1;
            TextFileReader.instance.UpdateNumberOfEnemy();
            Tanks.FireBullet.instance.FollowFireEnemies.Remove(this.gameObject);
            if (TextFileReader.instance.TotalEnemy == 0 && !TextFileReader.instance.GameOverPannel.activeSelf)
            {
                TextFileReader.instance.NextLevel();
            }
        }
        // Any defence always drops this tank as a target, whether or not the loading screen is up.
        if (Defence != null)
        {
            Defence.GetComponent<HandleDefence>().RemoveTarget(this.gameObject);
        }

    }
}
