// Stand-in of the camera-rig asset (VehicleCamera): CameraSwitch moves on to the next camera view.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public GameObject[] cameraViews = new GameObject[0];
    public int currentView;

    public void CameraSwitch()
    {
        if (cameraViews.Length == 0) return;
        cameraViews[currentView].SetActive(false);
        currentView = (currentView + 1) % cameraViews.Length;
        cameraViews[currentView].SetActive(true);
    }
}
