/*
 * Moves the object once along a fixed curved path from (-6, 0, 28) to (6, 0, -6) over ten seconds.
 * The path is a straight line raised upward by a sine bulge.
 */
using UnityEngine;
using System.Collections;

public class EvasiveCurveManeuver : MonoBehaviour
{
	private Vector3 startPosition = new Vector3(-6, 0, 28);
	private Vector3 endPosition = new Vector3(6, 0, -6);
	/// <summary>
	/// Only y is non-zero, so the path arcs upward by up to one unit.
	/// </summary>
	private Vector3 bending = new Vector3(0, 1, 0);
	private float timeToTravel = 10.0f;

	void Start ()
	{
		StartCoroutine(MoveToPosition());
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator MoveToPosition() 
	{
			float timeStamp = Time.time;
			// The loop stops when the time runs out, leaving the object at the last point it
			// computed. It is not snapped exactly onto endPosition.
			while(Time.time < timeStamp+timeToTravel)
			{
				// Lerp clamps t to 0..1. Halfway through, at 5 seconds, the line point is (0, 0,
				// 11).
				Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, (Time.time-timeStamp)/(timeToTravel));
				currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time-timeStamp) / (timeToTravel)) * Mathf.PI );
				// sin(t * pi) is zero at both ends and 1 at the midpoint, so at 5 seconds y
				// becomes 1.
				currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time-timeStamp) / (timeToTravel)) * Mathf.PI );
				currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time-timeStamp) / (timeToTravel)) * Mathf.PI );
				transform.position = currentPos;
				yield return null;
			}
	}
}
