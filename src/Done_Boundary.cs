/*
 * Serializable, so the ship's x and z limits can be set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Done_Boundary 
{
	public float xMin, xMax, zMin, zMax;
}
