/*
 * Bomb that spins about z for bombLiveTime seconds and then straightens out, drops and pitches
 * nose-down. Once it falls below y = -8, it explodes and damages every tagged hostile within
 * bombDistanceRadius of that point.
 */
using UnityEngine;

public class Done_Mover_Rotator : MonoBehaviour
{
	public float speed;
	public float rotateSpeed;
	
	public float startSpeed = 4.0f;
	public float bombLiveTime = 2f;

	private float startTime;
	public Vector3 eulerAngleVelocity = new Vector3(0, 0, 100);

	private bool resetRotation = false;
	
	public GameObject bombExplosion;

	public float bombDistanceRadius = 15;


	void Start ()
	{
		startTime = Time.time;
		GetComponent<Rigidbody>().velocity = transform.forward * speed;


	}


	void Update ()
	{
		// Before this time the bomb only spins, in the else branch. After it, the fall runs every
		// frame until the height check fires.
		if (Time.time > startTime + bombLiveTime) {

			// Reset the z rotation back to 0...
			if(!resetRotation) {
				// Clears the spin once, so the pitch below starts from a level pose.
				transform.rotation = Quaternion.identity;
				resetRotation = true;
			}

			GetComponent<Rigidbody> ().velocity = new Vector3 (0, -5, 3);

			// Turns toward pointing straight down at 60 degrees per second.
			Quaternion target = Quaternion.Euler (90, 0, 0);

			transform.rotation = Quaternion.RotateTowards(transform.rotation, target, 60* Time.deltaTime);

			if (transform.position.y < -8) {

				// Destroy is deferred to the end of the frame, so the explosion, the sound and the
				// distance checks below still read this position.
				Destroy (gameObject);

				Instantiate (bombExplosion, transform.position, transform.rotation);

				// PlayClipAtPoint uses a temporary source, so the sound outlives the bomb. The
				// bomb needs an AudioSource component with a clip.
				AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);

				// Find all enemy ships and blow them up...
				GameObject [] enemies = GameObject.FindGameObjectsWithTag ("Enemy_Ship");

				// Ships, small asteroids and large asteroids within the radius are removed through
				// BlowUp. That awards their score, but large asteroids do not split, because
				// splitting only happens when a bolt hits them.
				foreach(GameObject enemy in enemies) {
					float distance = Vector3.Distance(gameObject.transform.position, enemy.transform.position);
					if(distance < bombDistanceRadius) {

						DestroyByContact_Enemy dbc = enemy.GetComponent<DestroyByContact_Enemy>();
						if(dbc != null) {
							dbc.BlowUp(); // Blow up enemy ship
						}
					}
				}

				// Find all enemy asteroids and blow them up...
				GameObject [] asteroids = GameObject.FindGameObjectsWithTag ("Asteroid");
				
				foreach(GameObject asteroid in asteroids) {
					float distance = Vector3.Distance(gameObject.transform.position, asteroid.transform.position);
					if(distance < bombDistanceRadius) {
						
						DestroyByContact_Enemy dbc = asteroid.GetComponent<DestroyByContact_Enemy>();
						if(dbc != null) {
							dbc.BlowUp(); // Blow up asteroid
						}
					}
				}

				// Find all enemy lg_asteroids and blow them up...
				GameObject [] lgasteroids = GameObject.FindGameObjectsWithTag ("Asteroid_Large");
				
				foreach(GameObject lgasteroid in lgasteroids) {
					float distance = Vector3.Distance(gameObject.transform.position, lgasteroid.transform.position);
					if(distance < bombDistanceRadius) {
						
						DestroyByContact_Enemy dbc = lgasteroid.GetComponent<DestroyByContact_Enemy>();
						if(dbc != null) {
							dbc.BlowUp(); // Blow up large asteroid
						}
					}
				}
				
				// Find all massive asteroids and damage them...
				GameObject [] msasteroids = GameObject.FindGameObjectsWithTag ("Asteroid_Massive");
				
				// Massive asteroids take 5 damage instead of being destroyed outright.
				foreach(GameObject msasteroid in msasteroids) {
					float distance = Vector3.Distance(gameObject.transform.position, msasteroid.transform.position);
					if(distance < bombDistanceRadius) {
						
						DestroyByContact_Asteroid_Massive dbc = msasteroid.GetComponent<DestroyByContact_Asteroid_Massive>();
						if(dbc != null) {
							dbc.TakeDamage(5); // Damage massive asteroid
						}
					}
				}

				// Find all boss ships and blow them up...
				GameObject [] bosses = GameObject.FindGameObjectsWithTag ("Enemy_Boss");
				
				// Bosses take 4 damage instead of being destroyed. Objects with the right tag but
				// without the expected component are skipped.
				foreach(GameObject enemy in bosses) {

					print("ENEMY SHIP Name : "+enemy.name+", Tag: " +enemy.tag);

					float distance = Vector3.Distance(gameObject.transform.position, enemy.transform.position);
					if(distance < bombDistanceRadius) {
						
						DestroyByContact_Boss dbc = enemy.GetComponent<DestroyByContact_Boss>();
						if(dbc != null) {
							dbc.TakeDamage(4.0f); // Blow up enemy boss ship
						}
					}
				}
			}
		}
		else {
			transform.Rotate(0, 0, rotateSpeed*Time.deltaTime);
		}
	}
}
