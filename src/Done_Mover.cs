/*
 * Sets a constant velocity of speed along the object's forward direction once, when it spawns.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;

	public float startSpeed = -5.0f;

	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
