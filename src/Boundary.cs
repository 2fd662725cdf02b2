/*
 * Serializable holder of minimum and maximum limits on all three axes.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	public float xMin;
	public float xMax;
	public float yMin;
	public float yMax;
	public float zMin;
	public float zMax;
}
