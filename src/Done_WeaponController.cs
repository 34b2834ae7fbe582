/*
 * Fires the shot prefab from shotSpawn on a fixed timer and plays the object's audio with each
 * shot. It also looks up the game controller at Start, but firing does not use it.
 */
using UnityEngine;

public class Done_WeaponController : MonoBehaviour
{
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate;
	public float delay;

	private Controller_MainGame gameController;
	private bool debug = true;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<Controller_MainGame>();
		}
		if (gameController == null && debug) {
			Debug.Log ("Done_WeaponController: Cannot find 'GameController' script");
		}

		// Calls Fire by name, first after delay seconds and then every fireRate seconds, so
		// renaming Fire stops the firing without any compile error.
		InvokeRepeating ("Fire", delay, fireRate);
	}
	
	void Fire ()
	{
		// Every shot spawns at the same 270 degree z rotation, whatever way this object faces.
		Instantiate(shot, shotSpawn.position, Quaternion.Euler (0f, 0f, 270f));
		GetComponent<AudioSource>().Play();
	}
}
