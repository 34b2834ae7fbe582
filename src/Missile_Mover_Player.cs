/*
 * Moves forward at speed each frame, turning to face one target picked at spawn.
 */
using UnityEngine;

public class Missile_Mover_Player : MonoBehaviour {
	
	
	public float speed;	
	
	private GameObject currentTarget;
	
	public float turn = 20f;
	
	private bool debug = false;
	
	
	// Use this for initialization
	void Start () {
		FindTarget();
	}
	
	void FindTarget()
	{
		// Tries boss, then enemy ship, then asteroid, once only, from Start.
		currentTarget = GameObject.FindGameObjectWithTag("Enemy_Boss");
		
		if (currentTarget == null)
		{		
			currentTarget = GameObject.FindGameObjectWithTag("Enemy_Ship");
		}
		
		if (currentTarget == null)
		{		
			currentTarget = GameObject.FindGameObjectWithTag("Asteroid");
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// With no target ever found, or the target since destroyed, it keeps flying straight along
		// its current heading.
		if (currentTarget == null)
		{
			transform.Translate(Vector3.forward * speed * Time.deltaTime); 	
			return;	
		}
		
		transform.LookAt(currentTarget.transform);		
		transform.Translate(Vector3.forward * speed * Time.deltaTime); 		
	}
	
	void FixedUpdate()
	{
	}
}
