/*
 * Flies forward like a bolt and, after secondsUntillDestroy seconds of real time, bursts into
 * twelve small shots spaced 30 degrees apart before removing itself.
 */
using UnityEngine;


public class Done_Mover_Big_Enemy_Shot : MonoBehaviour
{
	public GameObject shot;
	float[] angles = new float [] {30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330, 0};
	
	public float speed;
	public float secondsUntillDestroy;

	private float lastRealtimeSinceStartup;
	private bool done = false;

	void Start ()
	{
		// Uses real time, so the burst timing ignores Time.timeScale.
		lastRealtimeSinceStartup = Time.realtimeSinceStartup + secondsUntillDestroy;
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
	
	void Update ()
	{

		// The done flag blocks a second burst in the same frame, because Destroy only takes effect
		// at the end of the frame.
		if (Time.realtimeSinceStartup > lastRealtimeSinceStartup && !done) {
			foreach (float angle in angles) {
				CreateSmallShot (angle);
			}
			done = true;
			Destroy(gameObject);
		}
	}

	void CreateSmallShot(float angle) {
		GameObject clone;
		clone = (GameObject)Instantiate (shot, transform.position, Quaternion.Euler (0f, 0f, 270f));
		// Each clone starts at the shared 270 degree z pose and is then turned about its own x
		// axis by the angle.
		clone.transform.Rotate (angle, 0f, 0f);
	}

}
