/*
 * Turns its object by -2 degrees about its local forward axis every fixed step.
 */
using UnityEngine;

public class FeaturePointAnimate : MonoBehaviour {


	void FixedUpdate () {
        transform.Rotate(Vector3.forward, -2);
       
	}
	

}
