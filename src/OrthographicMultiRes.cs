/*
 * On each enable, sets mapCamera's aspect to aspactRatio.x / aspactRatio.y, so 16 and 9 give 1.78.
 */
using UnityEngine;

public class OrthographicMultiRes : MonoBehaviour {

    public Camera mapCamera;
    public Vector2 aspactRatio;
    private void OnEnable()
    {
        mapCamera.aspect = aspactRatio.x / aspactRatio.y;
    }

}
