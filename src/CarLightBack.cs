/*
 * Sets the rear lens flare's brightness each frame from the main camera's distance and from how
 * far the camera sits behind the car. Nothing changes while there is no main camera.
 */
using UnityEngine;

public class CarLightBack : MonoBehaviour {
    public LensFlare backlensflare;
	// Update is called once per frame
	void Update () {
        if (Camera.main != null)
        {
            float distance = 4 / Vector3.Distance(backlensflare.transform.position, Camera.main.transform.position);
            // This is 0.24 times the camera offset along the car's world back direction. For an
            // unscaled car with the camera 1 unit straight behind, that gives 0.24. At 8 units
            // away, distance is 4/8, so the brightness is 0.5 × 0.24 = 0.12.
            float factor = 0.24f * Vector3.Dot(transform.localToWorldMatrix.MultiplyVector(Vector3.back), Camera.main.transform.position - transform.position);
            if (factor > -0.05f)
            {
                backlensflare.brightness = distance * Mathf.Clamp(factor, 0.2f, 0.44f);
            }
            else
            {
                backlensflare.brightness = 0f;
            }
        }
	}
}
