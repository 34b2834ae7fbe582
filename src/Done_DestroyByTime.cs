/*
 * Removes its object lifetime seconds after Start.
 */
using UnityEngine;

public class Done_DestroyByTime : MonoBehaviour
{
	public float lifetime;
	private bool debug = false;
	
	void Start ()
	{
		// This call only schedules the removal, so the log below runs at spawn time.
		Destroy (gameObject, lifetime);
		if(debug) {
			Debug.Log("*** Done_DestroyByTime : DESTROYED: "+gameObject.tag);
		}
	}
}
