/*
 * Loads the saved kick bonus count into the static field at Start; BallDragScript reads it, then
 * decrements and saves it after each kick.
 */
using UnityEngine;

public class BonusesScripts : MonoBehaviour
{
    public static int BallKickBonusCount;
    // Start is called before the first frame update
    void Start()
    {
        BallKickBonusCount = PlayerPrefs.GetInt("BallKickBonusCount");
    }
}
