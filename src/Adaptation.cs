/*
 * Stretches x scale to match screen aspect against the design size.
 */
using UnityEngine;

public class Adaptation : MonoBehaviour
{

	void Awake ()
	{
		transform.localScale = new Vector3 (Constant.getWHScale (), 1, 1);
	}

}
