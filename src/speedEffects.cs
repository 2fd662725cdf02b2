/*
 * Sets the camera's vignette intensity every frame from the player's shared velocity.
 */
using UnityEngine;


public class speedEffects : MonoBehaviour
{
	public GameObject mainCam;
    public float vignetteMin;
    public float speedVignette = 0.1f;
    public float vignetteStartSpeed = 6.0f;
    public float vignetteMax = 6.0f;

    private float vignetteInt;
	
	void Update ()
	{

		// With the defaults, a velocity of 100 gives 100*0.1-6=4, while 200 gives 14, which is
		// clamped to vignetteMax of 6.
		vignetteInt = Player_Controller_Acel.velocity * speedVignette - vignetteStartSpeed;
		vignetteInt = Mathf.Clamp (vignetteInt, vignetteMin, vignetteMax);
		mainCam.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().intensity = vignetteInt;
	}
}
