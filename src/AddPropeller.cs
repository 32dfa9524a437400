/*
 * Lets the player place a propeller by pressing the screen: while showLevel is set, a press puts
 * one at that world point on the z = 0 plane, turned toward the balloon, and starts play. Start
 * reopens placing; LMBallContact closes it on finish or loss.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AddPropeller : MonoBehaviour, IPointerDownHandler
{
    public static bool showLevel;
    public Image addPropImg;
    public GameObject propellerPrefab;
    public Camera TouchCoordinatesCamera;

    void Start()
    {
        showLevel = true;
        LMCameraMove.gameStarted = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (showLevel)
        {
            Vector3 pos = TouchCoordinatesCamera.ScreenToWorldPoint(eventData.position);
            pos.z = 0;
            Transform balloon = Camera.main.GetComponent<LMCameraMove>().balloon;
            Instantiate(propellerPrefab, pos, Quaternion.LookRotation(balloon.position - pos));

            LMBallController.CanMove = 1;
            LMCameraMove.gameStarted = true;
        }
    }
}
