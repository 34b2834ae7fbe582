/*
 * Gives a massive asteroid a life count that player bolts wear down, shown on a health bar as
 * livesValue times 0.1. On the last life, BlowUp scores, spawns ten asteroids and calls
 * SpawnBombPU through the controller found in Start, then removes the asteroid with its parent.
 * Touching the player costs the player a life and shoves them back, or ends the game at zero
 * lives.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyByContact_Asteroid_Massive : MonoBehaviour
{
    public GameObject explosion;
    public GameObject playerExplosion;
    public int scoreValue;
    /// <summary>
    /// The bar value is lives times 0.1, so 20 lives give 2.0 and 7 give 0.7.
    /// </summary>
    public int livesValue = 20;
    public Slider healthBar;

    private Controller_MainGame gameController;
    private bool debug = false;

    void Start()
    {
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Controller_MainGame> ();
        }
        if (gameController == null && debug) {
            Debug.Log ("Cannot find 'GameController' script");
        }
    }

    public void BlowUp()
    {
        // add an explosion
        if (explosion != null) 
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
        gameController.AddToScore(scoreValue);
        gameController.SpawnMultipleAsteroids(10, gameObject.transform);

        //spawn chance for multi-use bomb
        if (debug)
        {
            Debug.Log("Spawning bomb 01...");
        }
        gameController.SpawnBombPU();
        Destroy(gameObject.transform.parent.gameObject);
        Destroy(gameObject);
    }


    /// <summary>
    /// Subtracts damage while more lives remain than the damage dealt. A hit that equals or exceeds
    /// the remaining lives zeroes them and blows the asteroid up. For example, 3 lives hit by 1
    /// drop to 2 with the bar at 0.2, while 1 life hit by 1 explodes; damage at zero lives does
    /// nothing.
    /// </summary>
    public void TakeDamage(int damageValue)
    {

        if (livesValue > damageValue)
        {
            livesValue = livesValue - damageValue;

            if (healthBar != null)
            {
                healthBar.value = (float)(livesValue * 0.1);
            }

            Instantiate(Resources.Load("Prefabs/done_explosion_take_hit"), transform.position, transform.rotation);

        }
        else if (livesValue > 0)
        {
            // Zeroed so that a second hit in the same physics step cannot blow it up again.
            livesValue = 0;
            BlowUp();
        }
    }

    /// <summary>
    /// Boundary, every asteroid tag (through Contains), enemy bolts, ships, the boss and power-ups
    /// are ignored, so only the player and player bolts have an effect.
    /// </summary>
    void OnTriggerEnter(Collider other) 
	{       
        if (debug)
        {
            Debug.Log("Destory By Contact Asteroid_Massive : Other Name (" + other.name + ") Other Tag: " + other.tag);
        }
        // exit if the thing we hit isn't an bolt the player fired
		if (other.tag == "Boundary" || other.tag.Contains("Asteroid") || other.tag == "Enemy_Bolt" || other.tag == "Enemy_Ship" || other.tag == "Enemy_Boss" || other.tag == "Powerup_Weapon" || other.tag == "Powerup_Life")
		{
            if (debug)
            {
                Debug.Log("DestroyByContact Asteroid_Massive : Tag was 'Enemy' or 'Boundary' so Returning...");
            }
			return;
		}


        // we've hit the player so explode
        if (other.tag == "Player")
        {
            // At zero lives the player is destroyed and the game ends. Otherwise the player loses
            // a life, a hit effect plays, and the player is pushed with force 10000 along this
            // asteroid's -forward.
            int lives = gameController.GetPlayerLives();
            if (lives == 0)
            {
                if (debug)
                {
                    Debug.Log("Destorying PLAYER ");
                }
                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
                gameController.GameOver();
                Destroy(other.gameObject);

                if (debug)
                {
                    Debug.Log("*** DESTROYED: " + other.gameObject.tag);
                }
            }
            else
            {
                if (debug)
                {
                    Debug.Log("PLAYER taking a HIT");
                }
                gameController.TakeAHit();
                Instantiate(Resources.Load("Prefabs/done_explosion_take_hit"), other.transform.position, other.transform.rotation);
                other.gameObject.GetComponent<Rigidbody>().AddForce(-transform.forward * 10000);
            }
        }
        else if (other.tag == "Bolt")
        {
            // This handler leaves the bolt itself in place.
            TakeDamage(1);
        }
	}
}
