/*
 * Removes any object whose collider leaves this trigger volume, except for the boss, weapon
 * power-ups and the player, which are kept when they cross the edge.
 */
using UnityEngine;

public class Done_DestroyByBoundary : MonoBehaviour
{
	private bool debug = false;
	void OnTriggerExit(Collider other)
	{
		if(debug) {
			Debug.Log("OBJECT LEAVING BOUNDARY Destroying: "+other.tag+", Name:"+other.name);
		}
		if(other.tag != "Enemy_Boss" &&
		   other.tag != "Powerup_Weapon" &&
		   other.tag != "Player") {
			
			if(debug) {
				Debug.Log("BOUNDARY Destroying: "+other.tag+", Name:"+other.name);
			}
			Destroy(other.gameObject);
			if(debug) {
				Debug.Log("*** DESTROYED: "+other.gameObject.tag);
			}
		}
	}
}
