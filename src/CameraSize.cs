/*
 * In Awake, scales both cameras by the screen's height/width ratio. For example, 1920×1080 gives a
 * ratio of 1.778, a field of view of about 40.0 and an orthographic size of about 18.1.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour
{
    public Camera TouchCoordinatesCamera;

    void Awake()
    {
        float YScreensRatio = (float)Screen.height / (float)Screen.width;
        float FOV = YScreensRatio * 22.5098477f;

        float size = YScreensRatio * 10.1857061f;
        TouchCoordinatesCamera.orthographicSize = size;
        Camera.main.fieldOfView = FOV;

    }
}
