/*
 * On mouse press, waits 0.4 seconds, then spawns a copy of effectToPlay at effectPos, pitched
 * effectAngle degrees about X.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour {

	public Transform effectToPlay;
	public Vector3 effectPos;
	public float effectAngle;

	void OnMouseDown () 
	{
		StartCoroutine (PlayEffect());
	}
	
	IEnumerator PlayEffect()
	{
		yield return new WaitForSeconds (0.4f);
		
		Transform effect;
		effect = Instantiate (effectToPlay,effectPos,Quaternion.Euler (effectAngle,0,0)) as Transform;
	}
} 
