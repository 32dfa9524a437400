/*
 * On start, counts the mission balloons whose saved counter has reached its limit but which are
 * not yet bought, appends each one's unlock text in the current language, and opens the unlock
 * panel if there is any; CloseUnlockPan plays a click and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedInfromation : MonoBehaviour
{
    public static int newThings;
    public static int newBalloons;

    public MenuUI menuUI;
    public Text unlockedText;

    // The mission balloons 1-13: the saved counter each one checks and the value it needs.
    string[] missionKeys = { "maxScore", "maxScore", "maxScore", "maxScore", "maxScore", "playedCount", "KilledByNeedleTotal", "KilledByFireballTotal", "KilledByBirdTotal", "KilledBirdCountTotal", "KilledBirdMaxCountInOneGame", "YSFCountTotal", "YSFCountInOneGame" };
    int[] missionLimits = { 45, 55, 75, 30, 110, 30, 12, 50, 15, 50, 20, 30, 10 };

    void Start()
    {
        newBalloons = 0;
        unlockedText.text = string.Empty;

        for (int i = 0; i < missionKeys.Length; i++)
        {
            // Entry i is balloon i + 1, so i = 5 checks playedCount >= 30 and bought[6]; a missing
            // key reads as 0, so an unsaved counter never unlocks and an unsaved flag counts as
            // not bought.
            if (PlayerPrefs.GetInt(missionKeys[i]) >= missionLimits[i] && PlayerPrefs.GetInt("bought[" + (i + 1) + "]") == 0)
            {
                newBalloons++;
                unlockedText.text += LangsInMenu.UnlockedTexts[MyLangSystem.langNum][i] + "\n";
            }
        }
        newThings = newBalloons;

        if (newBalloons > 0)
        {
            menuUI.unlockPan.SetActive(true);
        }
    }

    public void CloseUnlockPan()
    {
        menuUI.clickAudioS.Play();
        menuUI.unlockPan.SetActive(false);
    }
}
