/*
 * Resets the current level's star count on Awake; LevelNum must be 0-14 for the 15 slots.
 */
using UnityEngine;

public class StarsManager : MonoBehaviour
{
    public static int[] LevelsStarsCount = new int[15];

    void Awake()
    {
        LevelsStarsCount[LevelSystem.LevelNum] = 0;
    }
}
