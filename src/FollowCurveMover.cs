/*
 * Moves the object along a curve from startPosition to endPosition over timeToTravel seconds. The
 * curve is a straight line plus a sideways sine bulge set by bending.
 */
using UnityEngine;
using System.Collections;

public class FollowCurveMover : MonoBehaviour
{

	public Vector3 startPosition = new Vector3(-6, 0, 30);
	public Vector3 endPosition = new Vector3(6, 0, -10);
	public Vector3 bending = new Vector3(1, 0, 0);
	public float timeToTravel = 4.0f;

	void Start ()
	{
		StartCoroutine(MoveToPosition()); // StartCoroutine used instead of Invoke so the quad doesn't jump and rotate before moving
	}
	
	IEnumerator MoveToPosition()
	{
		float timeStamp = Time.time;
		while(Time.time < timeStamp+timeToTravel)
		{
			Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, (Time.time-timeStamp)/(timeToTravel));
			// The bulge is zero at both ends and peaks at the midpoint. With the defaults, at 2 of
			// 4 seconds the line point is (0, 0, 10), and x becomes 1.
			currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time-timeStamp) / (timeToTravel)) * Mathf.PI );
			currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time-timeStamp) / (timeToTravel)) * Mathf.PI );
			transform.position = currentPos;
			// Such a short wait resumes on the next frame.
			yield return new WaitForSeconds(0.00001f);
		}
	}
}
