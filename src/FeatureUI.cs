/*
 * Clicking this object closes the feature detail shown by the main camera's ProductFeature.
 */
using UnityEngine;

public class FeatureUI : MonoBehaviour {
    void OnClick()
    {
        Camera.main.GetComponent<ProductFeature>().closeFeatureDetail();
    }
}
