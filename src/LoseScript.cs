/*
 * ShowLosePanel is a coroutine. It waits 1.4 seconds, may show an interstitial, waits 1.2 more
 * seconds, then hides the score label and fills and animates the lose panel with Score's current
 * and best values. The static lose flag is reset in Start and cleared again by
 * GameContinue.ContinueGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoseScript : MonoBehaviour
{
    public static bool lose;
    public GameObject LosePanel;

    // Start is called before the first frame update
    void Start()
    {
        lose = false;
    }

    public IEnumerator ShowLosePanel()
    {
        yield return new WaitForSeconds(1.4f);
        if (Score.score >= 8)
        {
            // The integer Range gives 0 to 100, and 56 of those 101 values are 45 or more, so
            // there is about a 55% chance of an ad once the score is at least 8.
            int cubik = Random.Range(0, 101);
            if (cubik >= 45)
            {
                AddsManagerr.ShowInterstitial();
            }
        }

        yield return new WaitForSeconds(1.2f);


        if (GameObject.Find("Score") != null)
        {
            GameObject.Find("Score").SetActive(false);
        }

        // A langNum of 1 gives English and any other value gives Russian. This text is built here
        // and not taken from ArcadeTexts.
        if(MyLangSystem.langNum == 1)
        {
            LosePanel.transform.GetChild(1).GetComponent<Text>().text = "your score: " + Score.score + "\n" + "best score: " + Score.maxScore;
        }
        else
        {
            LosePanel.transform.GetChild(1).GetComponent<Text>().text = "ваш счет: " + Score.score + "\n" + "лучший счет: " + Score.maxScore;
        }

        LosePanel.SetActive(true);
        LosePanel.GetComponent<Animation>().Play();
    }
}
