/*
 * Sets the camera's orthographic size once at start to 15 plus 15 times height over width, so a
 * square screen gives 30 and a taller screen gives more.
 */
using UnityEngine;

public class ScreenSetup : MonoBehaviour
{

    public Camera Cam;
    // Use this for initialization
    void Start()
    {
        float maxHeiteSize = 15f;
        float rate = ((float)Screen.height / Screen.width);
        float testSize = maxHeiteSize * rate;
        maxHeiteSize += testSize;
        Cam.orthographicSize = maxHeiteSize;
    }

}
