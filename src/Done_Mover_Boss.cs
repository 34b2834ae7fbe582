/*
 * Moves the boss back and forth between z = 7 and z = 20. It starts along its forward direction
 * and reverses when it drops below 7. It goes forward again once it rises above 20.
 */
using UnityEngine;
public class Done_Mover_Boss : MonoBehaviour
{
	public float speed;
	/// <summary>
	/// Tracks the current direction so that each boundary flips the velocity only once instead of
	/// on every physics step.
	/// </summary>
	private bool movingForwards;
	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
		movingForwards = true;
	}

	void FixedUpdate() {
		if (GetComponent<Rigidbody>().position.z > 20 && movingForwards==false)
		{
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
			movingForwards = true;
		}
		if (GetComponent<Rigidbody>().position.z < 7 && movingForwards==true)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;

			GetComponent<Rigidbody>().velocity = -transform.forward * speed;
			movingForwards = false;
		}
	}
}
