/*
 * Schedules a repeating volley for a boss: regular shots from the left and right spawn points, and
 * a laser effect from the middle one. Each laser is aimed at a scene object and wired back to a
 * collision handler here. When a laser strikes the object tagged Player, the handler either
 * reports a hit to the main game controller or, at zero lives, destroys the player and ends the
 * game. The controller is looked up once in Start, before the first volley, and every later laser
 * hit uses it.
 */
using UnityEngine;




public class WeaponController_Boss_2 : MonoBehaviour {

    public GameObject shot;
    public GameObject missile;
    public GameObject laser; 

    public Transform shotSpawnLeft;
    public Transform shotSpawnMiddle;
    public Transform shotSpawnRight;
    public float fireRate;
    public float delay;

    /// <summary>
    /// Found by tag in Start; the laser hit handler calls into it for lives, hits and game over.
    /// </summary>
    private Controller_MainGame gameController;

    public GameObject hitExplosion;
    public GameObject playerExplosion;
    private bool debug;
    
    void Start () {
        GetGameController();

        if (gameController == null && debug)
        {
            Debug.Log ("DestroyByContact_Enemy: Cannot find 'GameController' script");
        }

        // The first volley comes after delay seconds, then one follows every fireRate seconds.
        InvokeRepeating ("Fire", delay, fireRate);
    }

    void GetGameController() 
    {
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
        if (gameControllerObject != null) 
        {
            gameController = gameControllerObject.GetComponent<Controller_MainGame> ();
        }
    }


    /// <summary>
    /// Each spawn point is optional; a null transform skips only its own projectile, and the sound
    /// below plays either way.
    /// </summary>
    void Fire ()
    {

        if (shotSpawnLeft != null) 
        {
            Instantiate(shot, shotSpawnLeft.position, shotSpawnLeft.rotation);
        }

        if (shotSpawnRight != null) 
        {
            Instantiate(shot, shotSpawnRight.position, shotSpawnRight.rotation);
        }



        if (shotSpawnMiddle != null)
        {
            GameObject currentLazer=  Instantiate(laser, shotSpawnMiddle.position, shotSpawnMiddle.rotation)as GameObject;
            EffectSettings effectSettings = currentLazer.GetComponent<EffectSettings>();
            GameObject boss = GameObject.Find("BossDirectionCube");
            effectSettings.Target = boss;

            // Every laser gets its own subscription, so this handler runs for the collisions of
            // each laser fired.
            effectSettings.CollisionEnter += effectSettings_CollisionEnterLocal;
            fireRate = 0.15f;
            // The volume is lowered only on volleys that include the laser, and it is set before
            // the Play call below.
            this.GetComponent<AudioSource>().volume = 0.1f;
        }

        this.GetComponent<AudioSource> ().Play ();
    }

    void effectSettings_CollisionEnterLocal (object sender, CollisionInfo e)
    {
        if (e.Hit.transform != null)
        {
            if (debug) {
                print ("LASER HIT : object name is " + e.Hit.transform.name);
            }

            if (e.Hit.transform.tag.Equals ("Player")) 
            {
               
                int lives = gameController.GetPlayerLives();

                // Zero lives means this hit is fatal: explosion at the player's pose, player
                // destroyed, then GameOver. Any other count only spawns the optional hit effect
                // and calls TakeAHit.
                if (lives == 0)
                {
                    if (debug)
                    {
                        Debug.Log ("WeaponController_Boss_2: Player had Zero lives, destroying player...");
                    }

                    Instantiate(playerExplosion, e.Hit.transform.position , e.Hit.transform.rotation);
                    Destroy(e.Hit.transform.gameObject);
                    if (debug)
                    {
                        Debug.Log ("*** DESTROYED Player ");
                    }

                    gameController.GameOver();


                }
                else
                {
                
                    if (hitExplosion != null)
                    {
                        Instantiate(hitExplosion, e.Hit.transform.position , e.Hit.transform.rotation);
                    }
                
                    if (debug)
                    {
                        Debug.Log ("*** Player was HIT...");
                    }
                
                    gameController.TakeAHit();

                }

            }          

        }
    }
}
