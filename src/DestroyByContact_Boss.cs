/*
 * Tracks a boss's health as a float, shown on healthBar as a fraction of its starting value.
 * Player bolts deal one damage each and are destroyed; the blow that uses the last life scores,
 * calls BossDestroyed and removes the boss. Contact with the player damages or ends the player in
 * the same way as a massive asteroid does.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyByContact_Boss : MonoBehaviour 
{
    public GameObject explosion;
    public GameObject playerExplosion;
    public int scoreValue;
    private Controller_MainGame gameController;
    private bool debug = false;
    public Slider healthBar;
    public float livesValue = 20;
    /// <summary>
    /// Captured from livesValue in Start, so an inspector-set value becomes the bar's full mark.
    /// </summary>
    private float origLivesValue = 20;

    void Start()
    {
        origLivesValue = livesValue;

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

        gameController.BossDestroyed();
        
        Destroy(gameObject);
    }

    /// <summary>
    /// With 20 starting lives, one hit leaves 19 and sets the bar to 0.95. When the damage is at
    /// least the remaining lives, they are zeroed and BlowUp runs; further damage at zero is
    /// ignored.
    /// </summary>
    public void TakeDamage(float damageValue)
    {

        if (livesValue > damageValue)
        {
            livesValue = livesValue - damageValue;

            if (healthBar != null)
            {
                healthBar.value = livesValue/origLivesValue;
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
    /// Boundary, asteroids, enemy bolts, ships, other bosses and power-ups are ignored by tag,
    /// leaving only the player and player bolts.
    /// </summary>
    void OnTriggerEnter(Collider other) 
	{       
        if (debug)
        {
            Debug.Log("Destory By Contact Boss: Other Name (" + other.name + ") Other Tag: " + other.tag);
        }
        // exit if the thing we hit isn't an bolt the player fired
        if (other.tag == "Boundary" || other.tag.Contains("Asteroid") || other.tag == "Enemy_Bolt" || other.tag == "Enemy_Ship" || other.tag == "Enemy_Boss" || other.tag == "Powerup_Weapon" || other.tag == "Powerup_Life")
        {
            if (debug)
            {
                Debug.Log("DestroyByContact: Tag was 'Enemy' or 'Boundary' so Returning...");
            }
            return;
        }

        // we've hit the player so explode
        if (other.tag == "Player")
        {
            // At zero lives the game ends and the player is destroyed. Otherwise the player loses
            // a life and is pushed with force 10000 along this boss's -forward.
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
            TakeDamage(1);
            // The bolt is removed on hit, so each bolt damages the boss once.
            Destroy(other.gameObject);
        }
	}
}
