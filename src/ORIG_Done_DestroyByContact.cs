/*
 * On trigger contact, spawns an explosion and either hurts the player or adds score and destroys
 * both objects, through the GameController-tagged object.
 */
using UnityEngine;

public class ORIG_Done_DestroyByContact : MonoBehaviour
{
	public GameObject explosion;
	public GameObject playerExplosion;
	public int scoreValue;
	private Controller_MainGame gameController;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent<Controller_MainGame>();
		}
		if (gameController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "Boundary" || other.tag == "Asteroid" || other.tag == "Enemy_Ship" || other.tag == "Enemy_Bolt") 
		{
			return;
		}
		
		if (explosion != null) 
		{
			Instantiate(explosion, transform.position, transform.rotation);
		}
		
		if (other.tag == "Player") 
		{
			// At zero lives it calls GameOver, then, with no return, falls through to add score
			// and destroy both this object and the player.
			int lives = gameController.GetPlayerLives();
			
			if (lives == 0)
			{
				Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
				
				// GAME OVER MAN!.......................
				gameController.GameOver();
			}
			else
			{
				
				// A second explosion spawns here on top of the first; only this object is
				// destroyed, and the early return skips scoring.
				if (explosion != null) 
				{
					Instantiate(explosion, transform.position, transform.rotation);
				}
				
				// ONLY DESTROY THE ROCK
				Destroy (gameObject); 
				
				// TAKE A HIT
				gameController.TakeAHit();
				
				Instantiate(Resources.Load("Prefabs/done_explosion_take_hit"), other.transform.position, other.transform.rotation);
				return;
			}
		}
		
		gameController.AddToScore (scoreValue);
		Destroy (other.gameObject);
		Destroy (gameObject);
	}
}
