/*
 * Sizes the object once at start with a random base plus a separate random offset per axis; for
 * example, base 2 with an X offset of 0.5 gives an X scale of 2.5.
 */
using UnityEngine;

public class randScale : MonoBehaviour
{

	private float scale;
	private float scaleX, scaleY, scaleZ;
	public float minScale, maxScale;
	public float minScaleX, minScaleY, minScaleZ;
	public float maxScaleX, maxScaleY, maxScaleZ;

	void Start ()
	{
		scale = Random.Range (minScale, maxScale);
		scaleX = Random.Range (minScaleX, maxScaleX);
		scaleY = Random.Range (minScaleY, maxScaleY);
		scaleZ = Random.Range (minScaleZ, maxScaleZ);
		transform.localScale = new Vector3 (scale + scaleX, scale + scaleY, scale + scaleZ);
	}
}
