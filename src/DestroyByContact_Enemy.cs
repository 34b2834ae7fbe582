/*
 * Handles what happens when an enemy ship or asteroid touches something. In Start it looks up the
 * Controller_MainGame on the object tagged "GameController", and it looks again on a later contact
 * if that lookup failed. OnTriggerEnter ignores scenery, other hostiles and power-ups. A player
 * bolt destroys the object, scores it and splits large asteroids. Touching the player either ends
 * the game or costs the player a life. BlowUp is public, so a bomb can destroy the object directly
 * without any collision.
 */
using UnityEngine;

public class DestroyByContact_Enemy : MonoBehaviour
{
	public GameObject explosion;

	public GameObject playerExplosion;

	public int scoreValue;

	private Controller_MainGame gameController;

	/// <summary>
	/// Every log call in this class is gated on this flag, so turning it on only adds console
	/// output and changes no behaviour.
	/// </summary>
	private bool debug = false;

	// Use this for initialization
	void Start()
	{
		GetGameController();
		if (gameController == null && debug) {
			Debug.Log ("DestroyByContact_Enemy: Cannot find 'GameController' script");
		}
	}

	/// <summary>
	/// The result stays null if no object carries the "GameController" tag or that object has no
	/// Controller_MainGame component.
	/// </summary>
	private void GetGameController() {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<Controller_MainGame>();
		}
	}

	/// <summary>
	/// Spawns the optional explosion at this object's pose, adds scoreValue to the score and
	/// removes the object. The bomb in Done_Mover_Rotator calls this directly, so the asteroid
	/// split below does not happen there.
	/// </summary>
	public void BlowUp() {
		if (explosion != null) {
			Instantiate(explosion, transform.position, transform.rotation);
		}
		gameController.AddToScore(scoreValue);
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		// Retries the lookup in case the controller was not present when Start ran.
		if (gameController == null) {
			if(debug) {
				Debug.Log ("OnTriggerEnter: GameController was NULL, getting again...?");
			}
			GetGameController();
		}

		if (debug) {
			Debug.Log("DestroyByContact_Enemy: Transform (Tag:"+transform.tag+"/ Name:"+transform.name+"), Other ("+other.tag+"/ Name: "+other.name+")");
		}
		
		// Contains("Asteroid") matches every asteroid tag, including Asteroid_Large and
		// Asteroid_Massive, so hostiles pass through one another. Tags that match none of the
		// three branches below also fall through with no effect.
		if (other.tag == "Boundary" || 
		    other.tag.Contains("Asteroid") || 
		    other.tag == "Enemy_Bolt" ||
		    other.tag == "Enemy_Ship"|| 
		    other.tag == "Enemy_Boss"||
		    other.tag == "Powerup_Weapon" || 
			other.tag == "Powerup_Life")
		{
			if (debug) {
				Debug.Log("DestroyByContact_Enemy: Tag was one of (Boundary,Enemy,Enemy_Boss,Powerup_Weapon, Powerup_Life) so Returning...");
			}
			return;
		}
		
		if(other.tag == "Bolt") {
			if (debug) {
				Debug.Log("DestroyByContact_Enemy: Was hit by a 'Bolt' so Destroying...");
			}
			// Destroy only takes effect at the end of the frame, so transform.tag and transform
			// are still readable for the split check below.
			BlowUp();
			if (debug) {
				Debug.Log("*** DESTROYED: "+gameObject.tag);
			}
			// Destroy bolt that hit me	
			Destroy(other.gameObject);
			if (debug) {
				Debug.Log("*** DESTROYED: "+other.gameObject.tag);
			}

			// A large asteroid leaves three asteroids at its own transform when shot, and bolts
			// are the only trigger for this split.
			if(transform.tag == "Asteroid_Large") {
				gameController.SpawnMultipleAsteroids(3, transform);
			}
			return;
		}

		if (other.tag == "Player")
		{
			if (debug) {
				Debug.Log("DestroyByContact: Other Tag was 'Player'... I am "+transform.tag);
			}
			// A count of zero means the player has no life left to lose. In that case this enemy
			// is not destroyed; only the player explodes.
			int playerLives = gameController.GetPlayerLives();
			if(playerLives == 0) {
				if (debug) {
					Debug.Log("DestroyByContact_Enemy: Player had Zero lives, destroying player...");
				}
				// Show the player explode

				Instantiate(playerExplosion, other.transform.position, other.transform.rotation);

				// Destroy the player
				Destroy(other.gameObject);
				if (debug) {
					Debug.Log("*** DESTROYED: "+other.gameObject.tag);
				}
				// Then trigger Game Over

				gameController.GameOver();
			}
			else {
				// Enemy dies after hiiting player
				BlowUp();

				if (debug) {
					Debug.Log("*** DESTROYED: "+gameObject.tag);
				}

				// We are not gameover, still need to destroy a live
				gameController.TakeAHit();

				// Loads the hit effect by path under a Resources folder on each hit. If that
				// prefab is moved or renamed, this Instantiate gets a null object.
				Instantiate(Resources.Load("Prefabs/done_explosion_take_hit"), other.transform.position, other.transform.rotation);

				// We need to keep the player alive here
			}
			
		}
	}
}
