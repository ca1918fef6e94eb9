/*
 * Each frame, scales the lens flare's brightness by how close the main camera is and how far in
 * front of this object it sits, switching it off once the camera is behind.
 */
using UnityEngine;

public class CarLightForward : MonoBehaviour
{
 
    public LensFlare lensflare;

  

	void Update ()
	{
		if (Camera.main != null)
		{
			float light_distance = 4.0f / Vector3.Distance(lensflare.transform.position, Camera.main.transform.position);
            // The offset to the camera is not normalized, so this grows with distance as well as
            // alignment; the clamp keeps it between 0.3 and 0.8.
            float light_doted = 0.24f * Vector3.Dot(this.transform.localToWorldMatrix.MultiplyVector(Vector3.forward), (Camera.main.transform.position - this.transform.position));

            if (light_doted > -0.05f)
            {
                lensflare.brightness = light_distance * Mathf.Clamp(light_doted, 0.3f, 0.8f);
            }
            else
            {
                lensflare.brightness = 0f;
            }
            
        }

	}

}
