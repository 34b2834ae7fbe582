using UnityEngine;

/// <summary>
/// Launches along local forward at speed once, at spawn.
/// </summary>
public class Done_Mover_Bolts : MonoBehaviour
{
	public float speed;

	public float startSpeed = -5.0f;

	void Start ()
	{
		// Rotate this to face the same way as enemyship!
		GetComponent <Rigidbody> ().rotation = Quaternion.identity;

		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
