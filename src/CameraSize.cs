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
        float YScreensRatio = (float)Screen.height / Screen.width;

        TouchCoordinatesCamera.orthographicSize = YScreensRatio * 10.1857061f;
        Camera.main.fieldOfView = YScreensRatio * 22.5098477f;

    }
}
