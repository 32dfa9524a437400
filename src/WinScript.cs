/*
 * Start marks the current level in NewLevel as seen and saves that. ShowWinPanel must be run with
 * StartCoroutine. After timed pauses it may show an interstitial, then opens the win panel and
 * stops ball movement. It also unlocks the next level and keeps the best star count. Last, it
 * reveals the earned stars one by one with a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinScript : MonoBehaviour
{
    public GameObject WinPanel;
    public Image[] Stars;
    public Sprite[] StarState;
    void Start()
    {
        if (LevelsManager.NewLevel[LevelSystem.LevelNum] == 0)
        {
            LevelsManager.NewLevel[LevelSystem.LevelNum] = 1;
            PlayerPrefs.SetInt("NewLevel" + LevelSystem.LevelNum, LevelsManager.NewLevel[LevelSystem.LevelNum]);
        }
    }
    public IEnumerator ShowWinPanel()
    {
        yield return new WaitForSeconds(1.4f);
        // Level 0 never gets an interstitial. Random.Range(0, 101) yields 0 to 100, so 41 of 101
        // values reach the threshold.
        if(LevelSystem.LevelNum != 0)
        {
            int chance = Random.Range(0, 101);
            if (chance >= 60)
            {
                AddsManagerr.ShowInterstitial();
            }
        }
        yield return new WaitForSeconds(1.1f);
        WinPanel.SetActive(true);
        LMBallController.CanMove = 0;
        // Only beating the furthest unlocked level unlocks the next one, and only if that level
        // exists and is unseen. For example, with UnlockedLevels at 3 and LevelNum at 2,
        // UnlockedLevels becomes 4 and is saved.
        if (LevelSystem.LevelNum == LevelsManager.UnlockedLevels - 1 && LevelSystem.LevelNum + 1 < LevelsManager.NewLevel.Length && LevelsManager.NewLevel[LevelSystem.LevelNum + 1] == 0)
        {
            LevelsManager.UnlockedLevels++;
            PlayerPrefs.SetInt("UnlockedLevels", LevelsManager.UnlockedLevels);
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so any nonzero count is saved on the
        // first win.
        if (StarsManager.LevelsStarsCount[LevelSystem.LevelNum] > PlayerPrefs.GetInt("LevStars" + LevelSystem.LevelNum))
        {
            PlayerPrefs.SetInt("LevStars" + LevelSystem.LevelNum, StarsManager.LevelsStarsCount[LevelSystem.LevelNum]);
        }
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < StarsManager.LevelsStarsCount[LevelSystem.LevelNum]; i++)
        {
            GetComponent<LMGameUI>().buttonsSource.clip = GetComponent<LMGameUI>().clips[4];
            GetComponent<LMGameUI>().buttonsSource.Play();
            Stars[i].GetComponent<Animation>().Play();
            Stars[i].GetComponent<Image>().sprite = StarState[1];
            yield return new WaitForSeconds(0.7f);
        }
    }


}
