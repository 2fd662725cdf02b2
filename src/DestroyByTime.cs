using UnityEngine;

public class DestroyByTime : MonoBehaviour {
	// used on rockets and bolts
	public float lifetime;

	void Start () {
		// Lifetime is in seconds; zero destroys the object at the end of this frame.
		Destroy(gameObject, lifetime);
	}
}
