/*
 * Gathers child transforms as nodes while gizmos draw, and each frame draws faint lines joining
 * them in a closed loop.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Spline : MonoBehaviour
{

	public Transform[] nodes;

	void OnDrawGizmos ()
	{
		Transform[] children = GetComponentsInChildren<Transform> ();

		nodes = new Transform[children.Length - 1];

		for (int i = 0; i < nodes.Length; i++) {
			nodes [i] = children [i + 1];
		}
	}

	void Update ()
	{
		for (int i = 0; i < nodes.Length; i++) {
			// The modulo joins the last node back to the first; subtracting Vector3.down lifts
			// each line one unit.
			Debug.DrawLine (nodes [i].position - Vector3.down, nodes [(i + 1) % nodes.Length].position - Vector3.down, new Color (1, 1, 1, 0.2f)); 
		}
	}
}
