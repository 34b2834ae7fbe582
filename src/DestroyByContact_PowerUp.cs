/*
 * Gives the player a weapon upgrade when they touch this pickup. The static
 * GameUtils.WeaponLevelEnabled goes up by one and also becomes the selected weapon, and then the
 * pickup removes itself. The controller found in Start is not used on contact.
 */
using UnityEngine;

public class DestroyByContact_PowerUp : MonoBehaviour
{
	public int scoreValue;
	private Controller_MainGame gameController;
	private bool debug = false;

	void Start()
	{
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<Controller_MainGame>();
		}
		if (gameController == null && debug) {
			Debug.Log ("DestroyByContact_PowerUp: Cannot find 'GameController' script");
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			AudioSource music = GetComponent<AudioSource>();
			// PlayClipAtPoint plays the clip from a separate temporary source, so the sound keeps
			// playing after this object is destroyed. The object needs an AudioSource component
			// with a clip.
			AudioSource.PlayClipAtPoint(music.clip, transform.position);

			// Add 1 to weapon
			GameUtils.WeaponLevelEnabled++;
			GameUtils.SelectedWeapon = GameUtils.WeaponLevelEnabled;

			// Destroy power up that hit me	
			Destroy(gameObject);
			return;
		}
	}
}
