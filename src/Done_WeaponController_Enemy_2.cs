/*
 * Fires a volley from up to three spawn points on a repeating timer, with one sound per volley.
 */
using UnityEngine;

public class Done_WeaponController_Enemy_2 : MonoBehaviour
{
	public GameObject shot;
	public Transform shotSpawnA;
	public Transform shotSpawnB;
	public Transform shotSpawnC;
	public float fireRate;
	public float delay;
	
	void Start ()
	{
		// Fire is looked up by name, so it must keep that name.
		InvokeRepeating ("Fire", delay, fireRate);
	}
	
	void Fire ()
	{
		// Any spawn point left unassigned is skipped, so a ship can use one, two or three barrels.
		if (shotSpawnA != null)
		{
			Instantiate (shot, shotSpawnA.position, Quaternion.Euler (0f, 0f, 270f));
		}
		
		if (shotSpawnB != null)
		{
			Instantiate (shot, shotSpawnB.position, Quaternion.Euler (0f, 0f, 270f));
		}

		if (shotSpawnC != null)
		{
			Instantiate (shot, shotSpawnC.position, Quaternion.Euler (0f, 0f, 270f));
		}
		
		GetComponent<AudioSource>().Play();
	}
}
