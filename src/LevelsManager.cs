/*
 * Reads level progress from PlayerPrefs on Awake and shows it on the level-select images: the
 * first image always animates, and each image below the unlocked count is tinted, animated and has
 * its children switched.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour
{
    public Image[] LevelsImgs;

    public static int UnlockedLevels;
    
    public static int[] NewLevel;

    void newLevelCheck()
    {
        // Fixed at 15 entries, read from keys NewLevel0 through NewLevel14, where a missing key
        // reads as 0.
        NewLevel = new int[15];

        for (int i = 0; i < NewLevel.Length; i++)
        {
            NewLevel[i] = PlayerPrefs.GetInt("NewLevel" + i);
        }
    }

    void Awake()
    {
        newLevelCheck();
        if (PlayerPrefs.HasKey("UnlockedLevels"))
        {
            UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        }
        else
        {
            UnlockedLevels = 1;
        }

        LevelsImgs[0].GetComponent<Animation>().Play();
        LevelsImgs[0].GetComponent<Animation>().playAutomatically = true;

        // Index 0 is handled above, so with the default count of 1 this loop does nothing.
        for (int i = 1; i < UnlockedLevels; i++)
        {
            LevelsImgs[i].color = new Color(20.0f / 255.0f, 204.0f / 255.0f, 204.0f / 255.0f);

            LevelsImgs[i].GetComponent<Animation>().Play();
            LevelsImgs[i].GetComponent<Animation>().playAutomatically = true;


            for (int a = 0; a < LevelsImgs[i].transform.childCount - 2; a++)
            {
                LevelsImgs[i].transform.GetChild(a).gameObject.SetActive(true);
            }
            LevelsImgs[i].transform.GetChild(LevelsImgs[i].transform.childCount - 2).gameObject.SetActive(false);
        }
    }
}
