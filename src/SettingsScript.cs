/*
 * Loads the control set and sensitivity from PlayerPrefs into statics, using 1 for each when
 * unsaved, and saves a soundsVolume of 1 when none exists, so later reads such as LMGameUI's find
 * a value rather than 0.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
    public static int controlSetNum;
    public static float sensitivityRatio;

    public void Awake()
    {
        if (PlayerPrefs.HasKey("controlSetNum"))
        {
            controlSetNum = PlayerPrefs.GetInt("controlSetNum");
        }
        else
        {
            controlSetNum = 1;
        }

        if (PlayerPrefs.HasKey("sensitivityRatio"))
        {
            sensitivityRatio = PlayerPrefs.GetFloat("sensitivityRatio");
        }
        else
        {
            sensitivityRatio = 1;
        }

        if (!PlayerPrefs.HasKey("soundsVolume"))
        {
            PlayerPrefs.SetFloat("soundsVolume", 1);
        }
    }
}
