/*
 * Each frame rotates this object to match the main camera's forward and up directions, so it faces
 * the screen.
 */
using UnityEngine;

public class HealthBarOrient : MonoBehaviour 
{
	private Camera m_Camera;
	
	void Start () 
	{
		m_Camera = Camera.main;
	}
	
	void Update()
	{
		transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
	}
}
