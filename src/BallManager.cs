/*
 * Awake activates the one entry of balls that BallonsManager.ballNum indexes.
 */
using UnityEngine;

public class BallManager : MonoBehaviour
{
    public GameObject[] balls;

    void Awake()
    {
        balls[BallonsManager.ballNum].SetActive(true);
    }
}
