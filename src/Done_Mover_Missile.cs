/*
 * Homing missile that finds the player once at Start. On each physics step it flies forward and
 * turns toward the player, and it removes itself once the player no longer exists.
 */
using UnityEngine;

public class Done_Mover_Missile : MonoBehaviour
{
	public float speed;
	/// <summary>
	/// Most degrees turned per physics step, because RotateTowards here is not scaled by time.
	/// </summary>
	public float turn = 20.0f;

	private GameObject player;
	private bool debug = false;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void FixedUpdate ()
	{
		// A destroyed player compares equal to null in Unity, so the missile clears itself after
		// the player dies.
		if(player == null) {
			if (debug) {
				Debug.Log ("Done_Mover_Missile - FixedUpdate - Player object was NULL Returning...");
			}
			// Remove myself...
			Object.DestroyObject(transform.gameObject);

			return;
		}

		// Move forwards...
		GetComponent<Rigidbody>().velocity = transform.forward * speed;

		// Also turn to track the player
		Quaternion targetRotaion = Quaternion.LookRotation (player.transform.position - transform.position);
		GetComponent<Rigidbody>().MoveRotation (Quaternion.RotateTowards (transform.rotation, targetRotaion, turn));
	}
}
