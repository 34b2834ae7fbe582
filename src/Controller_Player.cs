/*
 * Drives the player's ship. Each frame it picks the weapon prefab for GameUtils.SelectedWeapon,
 * drops a pending bomb, and on Fire1 spawns a shot whose cooldown depends on the weapon. Shots
 * built on EffectSettings report their collisions to effectSettings_CollisionEnterLocal, which
 * applies damage, score and debris through the Controller_MainGame looked up in Start, so Start
 * must have found it before any shot lands. FindTarget supplies the nearest on-screen enemy for
 * the seeking weapons and keeps it in currentTarget. Movement runs in FixedUpdate from the first
 * touch on Android builds and is clamped to boundary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Controller_Player : MonoBehaviour 
{
    /// <summary>
    /// Only gates the diagnostic print calls; no game logic depends on it.
    /// </summary>
    private bool debug = false;

	/// <summary>
	/// Multiplies the touch delta to get velocity; MovePlayerUnity overwrites it with 10 whenever
	/// it runs.
	/// </summary>
	public float speed;
	/// <summary>
	/// Degrees of roll per unit of sideways velocity, applied with the opposite sign.
	/// </summary>
	public float tilt;
	public Done_Boundary boundary; 
    /// <summary>
    /// Indexed by SelectedWeapon minus one, except that boomerang uses element 6, so selecting
    /// boomerang needs at least seven entries.
    /// </summary>
    public GameObject[] weapons;
	public GameObject bomb;
	public GameObject explosion;
	public GameObject bigAsteroidExplosion;
	public GameObject bossExplosion;
	public Transform shotSpawn;
	public Transform shotSpawnLeft;
	public Transform shotSpawnRight;
	public Transform shotSpawnFarLeft;
	public Transform shotSpawnFarRight;
	/// <summary>
	/// Reassigned by each weapon case before nextFire is computed, so the inspector value only
	/// counts until a case first sets it.
	/// </summary>
	public float fireRate;

    private Controller_MainGame gameController;
	/// <summary>
	/// Time.time before which Fire1 is ignored.
	/// </summary>
	private float nextFire;
    /// <summary>
    /// Written by FindTarget and read back after it returns; it persists between frames.
    /// </summary>
    private GameObject currentTarget;
    private EffectSettings effectSettings;

    /// <summary>
    /// Looks up the controller by tag once. Every collision branch calls into it, so a scene
    /// without a GameController-tagged object carrying Controller_MainGame leaves it null.
    /// </summary>
    void Start()
	{

        GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null)
		{
            gameController = gameControllerObject.GetComponent<Controller_MainGame>();
		}
		if (gameController == null && debug) 
		{
			print ("Cannot find 'GameController' script");
		}

	}

    void Update ()
	{
        GameObject weapon;

        // SelectedWeapon is 1-based here: for example, a value of 3 loads weapons[2], while
        // boomerang is mapped to weapons[6] rather than its own value minus one.
        if (GameUtils.SelectedWeapon == (int)GameUtils.Weapons.boomerang)
        {
            weapon = weapons[6];
        }
        else
        {
            weapon = weapons[GameUtils.SelectedWeapon - 1];
        }

        // A bomb request raised through GameUtils is consumed here, independent of Fire1 and the
        // fire-rate timer. Clearing the flag makes one request yield exactly one bomb.
        if (GameUtils.DropTheBomb)
        {
            Instantiate(bomb, shotSpawn.position, shotSpawn.rotation);
            GameUtils.DropTheBomb = false;
        }

		// Time.time > nextFire enforces the per-weapon cooldown. For example, a piercing shot at
		// 2.00 s sets nextFire to 2.15 s, so the next shot leaves on the first frame after that.
		if (Input.GetButton("Fire1") && Time.time > nextFire) 
		{

            switch (GameUtils.SelectedWeapon)
            {
                case (int)GameUtils.Weapons.normal:
                        Instantiate(weapon, shotSpawn.position, shotSpawn.rotation);
                        fireRate = 0.4f;
                        this.GetComponent<AudioSource>().Play();
                    break;       
                case (int)GameUtils.Weapons.large:
                        // Large shots fly toward the scene object named DirectionCube and report
                        // their hits to the shared handler below.
                        GameObject Wpn = Instantiate(weapon, shotSpawn.position, shotSpawn.rotation) as GameObject;
                        EffectSettings es = Wpn.GetComponent<EffectSettings>();
                        GameObject targetCube = GameObject.Find("DirectionCube");
                        es.Target = targetCube as GameObject;
                        es.CollisionEnter += effectSettings_CollisionEnterLocal;
                        fireRate = 0.25f;
                        this.GetComponent<AudioSource>().Play();
                    break;
                case (int)GameUtils.Weapons.piercing:

                        // Same wiring as the large shot, only with a shorter cooldown of 0.15 s.
                        GameObject WeaponObject = Instantiate(weapon, shotSpawn.position, shotSpawn.rotation) as GameObject;
                        EffectSettings effectSettings = WeaponObject.GetComponent<EffectSettings>();
                        GameObject directionCube = GameObject.Find("DirectionCube");
                        effectSettings.Target = directionCube as GameObject;
                        effectSettings.CollisionEnter += effectSettings_CollisionEnterLocal;
                        fireRate = 0.15f;
                        this.GetComponent<AudioSource>().Play();
                    break;
                case (int)GameUtils.Weapons.heatseeker:


                        GameObject weaponGameObject = Instantiate(weapon, shotSpawn.position, shotSpawn.rotation) as GameObject;

                        EffectSettings effectSettings2 = weaponGameObject.GetComponent<EffectSettings>();

                    // The heatseeker is first aimed at DirectionCube and then retargeted to the
                    // nearest valid enemy when FindTarget returns one, so it still fires straight
                    // when nothing qualifies.
                    GameObject directionCube2 = GameObject.Find("DirectionCube");
                    effectSettings2.Target = directionCube2 as GameObject;

                    currentTarget = FindTarget();
                    if (currentTarget != null)
                    {
                        effectSettings2.Target = currentTarget;
                    }


                        effectSettings2.CollisionEnter += effectSettings_CollisionEnterLocal;
                        fireRate = 0.8f;
                        this.GetComponent<AudioSource>().Play();
                    break;
                case (int)GameUtils.Weapons.target_seeker:

                        // Unlike the heatseeker, nothing is spawned without a target. In that case
                        // fireRate keeps its previous value, and nextFire below is still advanced
                        // by it.
                        currentTarget = FindTarget();

                        if (currentTarget != null)
                        {

                            GameObject weaponGameObjectTarget = Instantiate(weapon, shotSpawn.position, shotSpawn.rotation) as GameObject;

                            EffectSettings effectSettingsTarget = weaponGameObjectTarget.GetComponent<EffectSettings>();

                            effectSettingsTarget.Target = currentTarget as GameObject;
                            effectSettingsTarget.CollisionEnter += effectSettings_CollisionEnterLocal;
                            fireRate = 0.3f;
                            this.GetComponent<AudioSource>().Play();
                        }

                    break;
                case (int)GameUtils.Weapons.iSeek:
                    // iSeek aims at DirectionCube like the large shot but has the shortest
                    // cooldown, 0.1 s.
                    GameObject weptarget = Instantiate(weapon, shotSpawn.position, shotSpawn.rotation) as GameObject;
                    EffectSettings Es = weptarget.GetComponent<EffectSettings>();
                    GameObject tcube = GameObject.Find("DirectionCube");
                    Es.Target = tcube as GameObject;
                    Es.CollisionEnter += effectSettings_CollisionEnterLocal;
                    fireRate = 0.1f;
                    this.GetComponent<AudioSource>().Play();
                    break;
                default:
                    // Remaining weapons, boomerang included, spawn rotated 270 degrees about z
                    // instead of taking shotSpawn's rotation. They are not subscribed to the
                    // collision handler.
                    Instantiate(weapon, shotSpawn.position, Quaternion.Euler(0f, 0f, 270f));
                    fireRate = 0.4f;
                    this.GetComponent<AudioSource>().Play();
                    break;
                
            }
			nextFire = Time.time + fireRate;

		}
	}

    /// <summary>
    /// Called by each EffectSettings shot that subscribed in Update. It branches on the tag of the
    /// hit transform: bosses and massive asteroids lose lives per hit, while ships and ordinary
    /// asteroids die at once, and kills add score through gameController.
    /// </summary>
    void effectSettings_CollisionEnterLocal(object sender, CollisionInfo e)
    {
        if (e.Hit.transform != null)
        {
            if (debug)
            {
                print("WEAPON HIT : object name is " + e.Hit.transform.name);
            } 

            // With lives left, damage goes through DestroyByContact_Boss.TakeDamage, which itself
            // blows the boss up when the hit uses its last life. The else branch handles a boss
            // already at zero lives.
            if (e.Hit.transform.tag.Equals("Enemy_Boss"))
            {
                DestroyByContact_Boss dbc = e.Hit.transform.gameObject.GetComponent<DestroyByContact_Boss>();

                if (dbc.livesValue > 0)
                {
                    if (debug)
                    {
                        print("BOSS taking a HIT");
                    }

                    dbc.TakeDamage(1);

                    if (transform != null)
                    {
                        Instantiate(explosion, e.Hit.transform.position, e.Hit.transform.rotation);
                    }
                }
                else
                {
                    if (debug)
                    {
                        print("DESTROYING BOSS");
                    }

                    gameController.AddToScore(GameUtils.EnemyBossScoreValue);
 
                    if (dbc.explosion != null)
                    {
                        if (debug)
                        {
                            print("DESTROYING BOSS - Instatiate Big Explosion ");
                        }
                        Instantiate(dbc.explosion, e.Hit.transform.position, e.Hit.transform.rotation);
                    }
                    Destroy(e.Hit.transform.gameObject);

                    gameController.BossDestroyed();
                }

            }

            // Massive asteroids are damaged here directly rather than through their TakeDamage.
            // For example, 5 lives drop to 4 and the bar is set to 0.4. A hit at zero lives
            // scores, spawns ten asteroids at its position, destroys the parent object and calls
            // SpawnBombPU.
            if (e.Hit.transform.tag.Equals("Asteroid_Massive"))
            {

                DestroyByContact_Asteroid_Massive dbc = e.Hit.transform.gameObject.GetComponent<DestroyByContact_Asteroid_Massive>();

                if (dbc.livesValue > 0)
                {
                    dbc.livesValue -= 1;


                    if (dbc.healthBar != null)
                    {
                        dbc.healthBar.value = (float)(dbc.livesValue * 0.1);
                    }

                    if (transform != null)
                    {
                        Instantiate(explosion, e.Hit.transform.position, e.Hit.transform.rotation);
                    }
                }
                else
                {
                    gameController.AddToScore(dbc.scoreValue);
                    if (dbc.explosion != null)
                    {
                        Instantiate(dbc.explosion, e.Hit.transform.position, e.Hit.transform.rotation);
                    }
                    gameController.SpawnMultipleAsteroids(10, e.Hit.transform);
                    // Destroying the parent removes this hit object along with it.
                    Destroy(e.Hit.transform.gameObject.transform.parent.gameObject);
                    gameController.SpawnBombPU();
                }

            }
            else if (e.Hit.transform.tag.Equals("Enemy_Ship"))
            {
                gameController.AddToScore(GameUtils.EnemyScoreValue);
                // Unity defers Destroy until the end of the frame, so the transform read for the
                // explosion below is still valid.
                Destroy(e.Hit.transform.gameObject);
                Instantiate(explosion, e.Hit.transform.position, e.Hit.transform.rotation);

            }
            else if (e.Hit.transform.tag.Equals("Asteroid_Large"))
            {
                gameController.AddToScore(GameUtils.EnemyScoreValue);
                Destroy(e.Hit.transform.gameObject);
                Instantiate(bigAsteroidExplosion, e.Hit.transform.position, e.Hit.transform.rotation);
                // A large asteroid splits into three asteroids spawned at the hit transform.
                gameController.SpawnMultipleAsteroids(3, e.Hit.transform);

            }
            else if (e.Hit.transform.tag.Equals("Asteroid"))
            {
                gameController.AddToScore(GameUtils.EnemyScoreValue);
                Destroy(e.Hit.transform.gameObject);
                Instantiate(explosion, e.Hit.transform.position, e.Hit.transform.rotation);
            }
            else
            {
                if (debug)
                {
                    print("HIT UNKNOWN OBJECT: " + e.Hit.transform.name);
                }
            }
        }
    }

    /// <summary>
    /// Concatenates one tag lookup per argument. Each GameObject carries a single tag, so
    /// duplicates appear only if the same tag is passed twice. Inactive objects are not returned.
    /// </summary>
    public static GameObject[] FindObjectsWithDifferentTags(params string[] tags)
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (string tag in tags)
        {
            GameObject[] objectsWithTag = GameObject.FindGameObjectsWithTag(tag);
            objects.AddRange(objectsWithTag);
        }
        return objects.ToArray();
    }

    /// <summary>
    /// Picks the enemy nearest the player among all target tags, then rejects it if it lies behind
    /// the player, beyond z = 20, or outside x = ±7. The result is stored in currentTarget and
    /// returned, null when rejected.
    /// </summary>
    GameObject FindTarget()
    {

        List<Transform> targets = new List<Transform>();
        GameObject[] objectsWithTargetTag = FindObjectsWithDifferentTags("Enemy_Boss", "Enemy_Ship", "Asteroid_Large", "Asteroid", "Asteroid_Massive");

        if (debug)
        {
            print("Found Game Objects with Target: #" + objectsWithTargetTag.Length);
        }

        foreach (GameObject go in objectsWithTargetTag)
        {
            targets.Add(go.transform);
        }
        // Sorts ascending by distance to this ship, so element 0 is the closest. For example,
        // targets at 3 and 8 units leave the 3-unit one first.
        targets.Sort((Transform t1, Transform t2) => { return Vector3.Distance(t1.transform.position, transform.position).CompareTo(Vector3.Distance(t2.transform.position, transform.position)); });

        if (debug)
        {
            print("Sorted The List");
        }
        if (targets.Count > 0)
        {
            currentTarget = targets[0].gameObject;
        }

        try
        {
            if (currentTarget != null)
            {

                // A kept target needs a z between the player's z and 20 and an x within -7..7. A
                // target at z 25 or at x 8 is dropped.
                if (currentTarget.transform.position.z < transform.position.z || currentTarget.transform.position.z > 20f)
                {
                    if (debug)
                    {
                        print("Target was behind player or too high, returning null...");
                    }
                    currentTarget = null;
                }

                if (currentTarget.transform.position.x > 7f || currentTarget.transform.position.x < -7)
                {
                    if (debug)
                    {
                        print("Target was outside of screen, returning null...");
                    }
                    currentTarget = null;
                }
            }
        }
        catch (NullReferenceException)
        {
            // Any null reference met during the range checks ends here with no target.
            currentTarget = null;
        }

        return currentTarget;
    }

    /// <summary>
    /// Only the Android movement is called. The Conditional attribute strips that call from builds
    /// without UNITY_ANDROID, leaving FixedUpdate empty there.
    /// </summary>
    void FixedUpdate ()
    {
        MovePlayerAndroid();
	}

    /// <summary>
    /// Keyboard or stick steering at a fixed speed of 10, written over the public speed on each
    /// call, with the same clamp and roll as the touch version.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void MovePlayerUnity()
    {
        speed = 10f;
        float moveHorizontal = Input.GetAxis ("Horizontal");
        float moveVertical = Input.GetAxis ("Vertical");
        Vector3 movement = new Vector3 (moveHorizontal, 0.0f, moveVertical);
		
		GetComponent<Rigidbody>().velocity = movement * speed; 
		
		GetComponent<Rigidbody>().position = new Vector3
		(
            Mathf.Clamp (GetComponent<Rigidbody>().position.x, boundary.xMin, boundary.xMax), 
			0.0f, 
            Mathf.Clamp (GetComponent<Rigidbody>().position.z, boundary.zMin,boundary.zMax)
		);
		
		GetComponent<Rigidbody>().rotation = Quaternion.Euler (0.0f, 0.0f, GetComponent<Rigidbody>().velocity.x * -tilt); 
    }

    [System.Diagnostics.Conditional("UNITY_IPHONE")]
    void MovePlayerIphone()
    {
    }

    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    void MovePlayerAndroid()
    {
        // Only the first touch steers; any other fingers are ignored.
        if (Input.touchCount > 0)
        {
            // TouchPhase.Canceled has no case, so it leaves the last velocity and rotation in
            // place.
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    break;

                case TouchPhase.Moved:
                    // deltaPosition is the finger's movement since the last frame in screen
                    // pixels, so faster swipes give higher velocity. For example, a delta of (3,
                    // 1) at speed 2 gives velocity (6, 0, 2).
                    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    float moveHorizontalm = touchDeltaPosition.x;
                    float moveVerticalm = touchDeltaPosition.y;
                    Vector3 movement = new Vector3(moveHorizontalm, 0.0f, moveVerticalm);

                    GetComponent<Rigidbody>().velocity = movement * speed;

                    // Clamps the current position to boundary on x and z and pins y to 0. The
                    // velocity just set still moves the body during this physics step.
                    GetComponent<Rigidbody>().position = new Vector3
                    (
                        Mathf.Clamp(GetComponent<Rigidbody>().position.x, boundary.xMin, boundary.xMax),
                        0.0f,
                        Mathf.Clamp(GetComponent<Rigidbody>().position.z, boundary.zMin, boundary.zMax)
                    );

                    // Roll is velocity.x times -tilt degrees. For example, velocity.x 6 with tilt
                    // 4 rolls the ship to -24.
                    GetComponent<Rigidbody>().rotation = Quaternion.Euler(0.0f, 0.0f, GetComponent<Rigidbody>().velocity.x * -tilt);
                    break;

                case TouchPhase.Stationary:
                case TouchPhase.Ended:
                    // A finger held still or lifted stops the ship where it is, level.
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().rotation = Quaternion.identity;
                    break;
            }
        }
    }
    
}
