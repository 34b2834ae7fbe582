/*
 * A bomb pickup: when the player enters its trigger, it plays its clip, adds one to
 * GameUtils.NumberOfBombs and destroys itself.
 */
using UnityEngine;

public class DestroyByContact_Bomb : MonoBehaviour 
{
    public int scoreValue;
    private Controller_MainGame gameController;
    private bool debug = false;

    void Start()
    {
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Controller_MainGame>();
        }
        if (gameController == null && debug)
        {
            Debug.Log("DestroyByContact_PowerUp: Cannot find 'GameController' script");
        }
    }

    void OnTriggerEnter(Collider other) 
	{       
        if (other.tag == "Player")
        {
            AudioSource audioSource = GetComponent<AudioSource>();
            // PlayClipAtPoint plays on a temporary object, so the sound survives the Destroy
            // below.
            AudioSource.PlayClipAtPoint(audioSource.clip, transform.position);

            GameUtils.NumberOfBombs++;
            Destroy(gameObject);
            return;
        }            
	}
}
