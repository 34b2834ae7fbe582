/*
 * Fires a boss attack pattern on a repeating timer. Start schedules Fire to run first after delay
 * seconds and then every fireRate seconds. Each call picks one of three patterns at random: shots
 * from the left, middle and right spawns; missiles from the left and right spawns; or shots from
 * the inner-left, middle and inner-right spawns. Any spawn transform that is not assigned is
 * skipped, and the sound plays whichever pattern is chosen.
 */
using UnityEngine;

public class WeaponController_Boss_1 : MonoBehaviour {

	public GameObject shot;
	public GameObject missile;
	public Transform shotSpawnLeft;
	public Transform shotSpawnInnerLeft;
	public Transform shotSpawnMiddle;
	public Transform shotSpawnInnerRight;
	public Transform shotSpawnRight;
	public float fireRate;
	public float delay;

	bool debug = false;
	// Use this for initialization
	void Start () {
		// InvokeRepeating finds Fire by its name, so renaming the method stops the firing without
		// any compile error.
		InvokeRepeating ("Fire", delay, fireRate);
		
	}
	
	void Fire ()
	{
        // The integer overload of Random.Range excludes its maximum, so the result is 0, 1 or 2,
        // one per case below.
        int randomFireCombo = Random.Range(0, 3);
        if (debug)
        {
            Debug.Log("Generated Fire Combination : " + randomFireCombo);
        }
        switch (randomFireCombo)
        {
            case (0):                
				if (shotSpawnLeft != null) {
					Instantiate(shot, shotSpawnLeft.position, shotSpawnLeft.rotation);
				}
				if (shotSpawnMiddle != null) {
					Instantiate(shot, shotSpawnMiddle.position, shotSpawnMiddle.rotation);
				}
				if (shotSpawnRight != null) {
					Instantiate(shot, shotSpawnRight.position, shotSpawnRight.rotation);
				}
                // Requires an AudioSource on this object. It plays even if none of the spawns in
                // the pattern was assigned.
                GetComponent<AudioSource>().Play();
                break;
            case (1):
				if (shotSpawnLeft != null) {
					Instantiate(missile, shotSpawnLeft.position, shotSpawnLeft.rotation);
				}
				if (shotSpawnRight != null) {
					Instantiate(missile, shotSpawnRight.position, shotSpawnRight.rotation);
				}
                GetComponent<AudioSource>().Play();
				break;
            case (2):
				if (shotSpawnInnerLeft != null) {
					Instantiate(shot, shotSpawnInnerLeft.position, shotSpawnInnerLeft.rotation);
				}
				if (shotSpawnMiddle != null) {
					Instantiate(shot, shotSpawnMiddle.position, shotSpawnMiddle.rotation);
				}
				if (shotSpawnInnerRight != null) {
					Instantiate(shot, shotSpawnInnerRight.position, shotSpawnInnerRight.rotation);
				}
                GetComponent<AudioSource>().Play();
				break;
            default:
				if (shotSpawnLeft != null) {
					Instantiate(shot, shotSpawnLeft.position, shotSpawnLeft.rotation);
				}
				if (shotSpawnMiddle != null) {
					Instantiate(shot, shotSpawnMiddle.position, shotSpawnMiddle.rotation);
				}
				if (shotSpawnRight != null) {
					Instantiate(shot, shotSpawnRight.position, shotSpawnRight.rotation);
				}
                GetComponent<AudioSource>().Play();
                break;
        }
	}
}
