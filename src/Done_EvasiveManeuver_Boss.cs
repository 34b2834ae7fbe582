/*
 * Moves the boss. It advances along z at currentSpeed and reverses when it passes the z limits,
 * while side-to-side dodges are driven by a timed coroutine. Evade writes targetManeuver, and
 * FixedUpdate eases the x velocity toward it, clamps the position inside the boundary and tilts
 * the body to match the sideways speed.
 */
using UnityEngine;
using System.Collections;

public class Done_EvasiveManeuver_Boss : MonoBehaviour
{
	public Done_Boundary boundary;
	public float tilt;
	public float dodge;
	public float smoothing;
	public Vector2 startWait;
	public Vector2 maneuverTime;
	public Vector2 maneuverWait;

	/// <summary>
	/// This field is public and its sign is flipped at the z limits, so the boss ping-pongs between
	/// zMin and zMax.
	/// </summary>
	public float currentSpeed;
	private float targetManeuver;
	
	void Start ()
	{
		StartCoroutine (Evade());
	}
	
	IEnumerator Evade ()
	{
		yield return new WaitForSeconds (Random.Range(startWait.x, startWait.y));
		
		while (true)
		{
			// The dodge points back toward x = 0. For example, at x = 3 with dodge = 5, the target
			// lies between -5 and -1.
			targetManeuver = Random.Range (1, dodge) * -Mathf.Sign (transform.position.x);
			yield return new WaitForSeconds (Random.Range(maneuverTime.x, maneuverTime.y));
			targetManeuver = 0;
			yield return new WaitForSeconds (Random.Range(maneuverWait.x, maneuverWait.y));
		}
	}
	
	void FixedUpdate ()
	{
		// The position is clamped back to the limit after this check. That stops the flip from
		// repeating on the next step.
		if (GetComponent<Rigidbody>().position.z < boundary.zMin ||
		    GetComponent<Rigidbody>().position.z > boundary.zMax) {
			currentSpeed = -currentSpeed;
		}

		// Changes the x velocity by at most smoothing units per second, so dodges ramp up and down
		// instead of jumping.
		float newManeuver = Mathf.MoveTowards (GetComponent<Rigidbody> ().velocity.x, targetManeuver, smoothing * Time.deltaTime);
		GetComponent<Rigidbody> ().velocity = new Vector3 (newManeuver, 0.0f, currentSpeed);

		GetComponent<Rigidbody> ().position = new Vector3
			(
				Mathf.Clamp (GetComponent<Rigidbody> ().position.x, boundary.xMin, boundary.xMax),
			0,
				Mathf.Clamp (GetComponent<Rigidbody> ().position.z, boundary.zMin, boundary.zMax)
			);
		
		GetComponent<Rigidbody> ().rotation = Quaternion.Euler (0, 0, GetComponent<Rigidbody> ().velocity.x * -tilt);
	}
}
