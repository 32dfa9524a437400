/*
 * Holds a level's four limits and its checkpoints, whose array index LMBallContact records.
 */
using UnityEngine;

public class LevelBounds : MonoBehaviour
{
    public float leftLimit, rightLimit, downLimit, upLimit;
    public GameObject[] Checkpoints;
}
