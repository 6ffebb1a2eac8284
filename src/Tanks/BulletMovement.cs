/*
 * Drives a shell in flight: player shells, enemy and robot shells, homing shells and lobbed
 * missiles, chosen by flags and by the object's name. Homing shells steer at the player tank while
 * nothing else lies on the line to it. Missiles get a one-off ballistic velocity. On collision,
 * the contact's offset from the struck collider is sorted into a side, which picks a reflection of
 * DirectionVector, a debris rotation, or damage to the struck tank. Fire creates and aims a shell
 * and sets how many wall hits it survives.
 */
using System.Collections.Generic;
using UnityEngine;
using Tanks.TankControllers;

namespace Tanks
{
    public partial class BulletMovement : MonoBehaviour
    {
        /// <summary>
        /// HitCount counts wall bounces. The shell explodes once it reaches HitCapability.
        /// </summary>
        public int HitCount;
        public GameObject ExplosionEffect, Tank_ExplosionEffect;
        public bool FollowBullet;
        public List<GameObject> ExplosionEffects = new List<GameObject>();
        RaycastHit[] hits;
        float distance;
        public GameObject PlayerTank;
        public int HitCapability;
        public bool StartFollow;
        public float Distance;
        public GameObject WallExplosionEffect;
        public bool MissileFire;
        /// <summary>
        /// Launch angle in degrees. The 20–70 range keeps sin(2·angle) at about 0.64 or more, so
        /// Launch never divides by a value near zero.
        /// </summary>
        [Range(20.0f, 70.0f)]
        public float _angle;
        public float Damage;
        public HundleRobotEnemy HRE;
        public bool CheckEnemy;
        public GameObject FollowTarget;
        /// <summary>
        /// DirectionVector is the firing direction, set by Fire and used for mirroring on bounces.
        /// FollowPosition is the target's position taken once in Start.
        /// </summary>
        public Vector3 DirectionVector, FollowPosition;

        // Start is called before the first frame update
        void Start()
        {
            HitCount = 0;
            // The player tank is looked up by name, so homing needs an object named CompleteTank
            // in the scene.
            PlayerTank = GameObject.Find("CompleteTank");
            // A solid collider is needed so hits arrive through OnCollisionEnter rather than as
            // trigger events.
            GetComponent<BoxCollider>().isTrigger = false;
            if (FollowBullet)
            {
                if(FollowTarget!=null)
                FollowPosition = FollowTarget.transform.position;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (FollowBullet)
            {
                if (CheckEnemy)
                {
                    distance = Vector3.Distance(transform.position, PlayerTank.transform.position);
                    Vector3 dir = new Vector3(PlayerTank.transform.position.x, gameObject.transform.position.y, PlayerTank.transform.position.z) - new Vector3(transform.position.x, transform.position.y, transform.position.z);
                    // The ray runs level with the shell toward the player's x–z position. Exactly
                    // one hit means nothing else lies in between, so homing starts. This is
                    // re-decided every frame.
                    hits = Physics.RaycastAll(new Vector3(transform.position.x, transform.position.y, transform.position.z), dir, distance);
                    if (hits.Length == 1)
                        StartFollow = true;
                    else
                        StartFollow = false;

                    // A homing shell moves straight at the player at 30 units per second.
                    // Otherwise it flies on along its heading at 60.
                    if (StartFollow)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(PlayerTank.transform.position.x, transform.position.y, PlayerTank.transform.position.z), Time.deltaTime * 30);
                        transform.LookAt(PlayerTank.transform);
                    }
                    else
                    {
                        transform.position = transform.position + transform.forward * Time.deltaTime * 60;
                        transform.LookAt(transform.position + transform.forward);
                    }
                }
            }
            else
            {
                if (MissileFire == true)
                {
                    // The flag is cleared first so Launch runs once per request. Mass 1 is set
                    // before the velocity is assigned.
                    MissileFire = false;
                    GetComponent<Rigidbody>().mass = 1;
                    Launch();
                }
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            ContactPoint contact = collision.contacts[0];
            // Offsets from the struck object's centre to the first contact are truncated toward
            // zero to two decimals so GetDirection can compare them as text. Example: centre x 10,
            // contact x 11.537 gives -153.7, then -153, then -1.53.
            float xdir = (int)((collision.collider.gameObject.transform.position.x - contact.point.x) * 100) / 100f;
            float zdir = (int)((collision.collider.gameObject.transform.position.z - contact.point.z) * 100) / 100f;
            HitDirection dir = GetDirection(xdir, zdir);
            // Shells not named as enemy or robot shell clones take this branch. They bounce off
            // anything that is neither tagged Enemy nor named Ground.
            if (gameObject.name != "CompleteEnemyShell(Clone)" && gameObject.name!= "RobotShell(Clone)")
            {
                if (collision.collider.tag != "Enemy" && collision.collider.gameObject.name != "Ground")
                {
                    // A struck object whose name has 'r' as its second character is destroyed
                    // along with the shell. A debris effect is placed at it and turned by
                    // GetRotationAngle to face the hit side.
                    if (collision.collider.gameObject.name[1] == 'r')
                    {
                        GameObject explosion = Instantiate(WallExplosionEffect);
                        explosion.transform.position = collision.collider.transform.position;
                        explosion.transform.rotation = Quaternion.Euler(GetRotationAngle(dir));
                        Destroy(collision.collider.gameObject);
                        Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                        Destroy(gameObject);
                        return;
                    }
                    // Side hits mirror the heading across x, and front or back hits mirror it
                    // across z. DirectionVector itself is not updated, so each bounce reflects the
                    // original firing direction.
                    if (dir == HitDirection.Left || dir == HitDirection.Right || dir == HitDirection.None)
                    {
                        HitCount = HitCount + 1;
                        // With HitCapability 2, as set by Fire, the shell survives its first
                        // bounce and explodes on the second.
                        if (HitCount >= HitCapability)
                        {
                            Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                            Destroy(gameObject);
                        }
                        gameObject.transform.rotation = Quaternion.LookRotation(new Vector3(-DirectionVector.x, DirectionVector.y, DirectionVector.z));
                    }
                    else if (dir == HitDirection.Forward || dir == HitDirection.Back || dir == HitDirection.None)
                    {
                        HitCount = HitCount + 1;
                        if (HitCount >= HitCapability)
                        {
                            Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                            Destroy(gameObject);
                        }
                        gameObject.transform.rotation = Quaternion.LookRotation(new Vector3(DirectionVector.x, DirectionVector.y, -DirectionVector.z));
                    }
                }
                else
                {
                    Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                    // Names starting with 'E' take damage through AIPLayerMovement. Other enemies
                    // take it through HundleRobotEnemy; the ground takes none.
                    if (collision.collider.gameObject.name[0] == 'E')
                    {
                        collision.collider.gameObject.GetComponent<AIPLayerMovement>().SetDamage(Damage);
                    }
                    else if (collision.collider.CompareTag("Enemy"))
                    {
                        collision.collider.gameObject.GetComponent<HundleRobotEnemy>().SetDamage(Damage);
                    }
                    Destroy(gameObject);

                }
            }
            else
            {
                // Enemy and robot shells bounce only off objects tagged Wall, with the same
                // counting and mirroring as player shells.
                if (collision.collider.tag == "Wall")
                {
                    if (dir == HitDirection.Left || dir == HitDirection.Right)
                    {
                        HitCount = HitCount + 1;
                        if (HitCount >= HitCapability)
                        {
                            Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                            Destroy(gameObject);
                        }
                        gameObject.transform.rotation = Quaternion.LookRotation(new Vector3(-DirectionVector.x, DirectionVector.y, DirectionVector.z));
                    }
                    else if (dir == HitDirection.Forward || dir == HitDirection.Back)
                    {
                        HitCount = HitCount + 1;
                        if (HitCount >= HitCapability)
                        {
                            Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                            Destroy(gameObject);
                        }
                        gameObject.transform.rotation = Quaternion.LookRotation(new Vector3(DirectionVector.x, DirectionVector.y, -DirectionVector.z));
                    }
                }
                else if (collision.collider.CompareTag("Player"))
                {
                    Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                    // Damage to the player goes through the TankHealth singleton, not a component
                    // on the struck object.
                    TankHealth.Instance.SetDamage(Damage);
                    Destroy(gameObject);

                }
                else if (collision.collider.CompareTag("Bullet"))
                {
                    // Meeting another shell destroys both of them.
                    Destroy(collision.collider.gameObject);
                    Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);
                    Destroy(gameObject);
                }

            }
        }
        void Launch()
        {
            // Launch aims at the player tank and takes its speed from the range formula d =
            // v²·sin(2θ)/g, solved for v.
            Vector3 startPos = transform.position;
            Vector3 targetPos = GameObject.Find("CompleteTank").transform.position;

            float dist = Vector3.Distance(startPos, targetPos);

            transform.LookAt(targetPos);

            // Example: d 20, gravity 9.81, angle 45° gives v = √196.2 ≈ 14.0, split into about 9.9
            // upward and 9.9 forward.
            float vz = Mathf.Sqrt(dist * -Physics.gravity.y /
                          Mathf.Sin(2.0f * Mathf.Deg2Rad * _angle));

            float vy = vz * Mathf.Sin(Mathf.Deg2Rad * _angle);
            float vx = vz * Mathf.Cos(Mathf.Deg2Rad * _angle);

            Vector3 localVelocity = new Vector3(0, vy, vx);

            // After LookAt, local z points at the target, so the local velocity is turned into
            // world space.
            Vector3 globalVelocity = transform.TransformVector(localVelocity);

            // The velocity is scaled by five before it is assigned.
            GetComponent<Rigidbody>().velocity = globalVelocity * 5f;
        }
        public Vector3 GetRotationAngle(HitDirection dir)
        {
            // Every result tilts the effect 180° about x, and the hit side sets the yaw. None,
            // Top, Bottom and Forward share yaw 0.
            Vector3 temp = Vector3.zero;
            switch (dir)
            {
                case HitDirection.None:
                case HitDirection.Top:
                case HitDirection.Bottom:
                case HitDirection.Forward:
                    temp = new Vector3(180, 0, 0);
                    break;
                case HitDirection.Back:
                    temp = new Vector3(180, 180, 0);
                    break;
                case HitDirection.Left:
                    temp = new Vector3(180, -90, 0);
                    break;
                case HitDirection.Right:
                    temp = new Vector3(180, 90, 0);
                    break;
                default:
                    temp = new Vector3(180, 0, 0);
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Fires a shell from a point along Direction as the enemy tanks' SingleFire does: the force
        /// scales with Direction's length, and the shell bursts on its second wall hit.
        /// </summary>
        public static BulletMovement Fire(GameObject shell, Vector3 from, Vector3 Direction)
        {
            GameObject Bullet = Instantiate(shell);
            Bullet.transform.position = from;
            Bullet.transform.rotation = Quaternion.LookRotation(Direction);
            // ForceMode.Acceleration ignores the shell's mass. The push is Direction times 150.
            Bullet.GetComponent<Rigidbody>().AddForce(Direction * 150f, ForceMode.Acceleration);
            Bullet.GetComponent<BulletMovement>().DirectionVector = Direction;
            Bullet.GetComponent<BulletMovement>().HitCapability = 2;
            return Bullet.GetComponent<BulletMovement>();
        }
        private void OnDestroy()
        {
            // If an owning robot was assigned, its AllowToFire is cleared when this shell is
            // removed.
            if(HRE!=null)
            HRE.AllowToFire = false;
        }
       public enum HitDirection
        {
            None,
            Top,
            Bottom,
            Forward,
            Back,
            Left,
            Right
        };
        public HitDirection GetDirection(float x_diff,float z_diff)
        {
            HitDirection temp = HitDirection.None;
            // Invariant culture keeps a dot as the decimal separator on any device locale, so the
            // string matches below stay valid.
            string x_temp = x_diff.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string z_temp = z_diff.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Exact ±1.5 offsets are matched first, x before z: x -1.5 is Right, x 1.5 Left, z
            // -1.5 Back, z 1.5 Forward.
            if (x_temp == "-1.5")
            {
                temp= HitDirection.Right;
            }
            else if (x_temp == "1.5")
            {
                temp = HitDirection.Left;
            }
            else if (z_temp == "-1.5")
            {
                temp = HitDirection.Back;
            }
            else if (z_temp == "1.5")
            {
                temp = HitDirection.Forward;
            }
            else
            {
                // Other offsets fall back to thresholds. Anything within ±1.5 on x and not above
                // 1.5 on z ends as Back, e.g. (0.3, -0.2), while (-1.53, 0) gives Right.
                temp = x_diff > 1.5f ? HitDirection.Left : x_diff < -1.5f ? HitDirection.Right : z_diff > 1.5f ? HitDirection.Forward : HitDirection.Back;
            }
            return temp;
        }
    }
}
