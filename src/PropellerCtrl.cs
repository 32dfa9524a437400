/*
 * Spins blades about their z axis at rotSpeed degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class PropellerCtrl : MonoBehaviour
{
    public Transform blades;
    public float rotSpeed;

    void Update()
    {
        blades.Rotate(0, 0, rotSpeed * Time.deltaTime);
    }
}
