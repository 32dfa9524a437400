/*
 * Shows the lose panel 2.4 seconds after it starts, with a 36 in 101 chance of an interstitial ad
 * first on any level but 0.
 */
using AppodealAds.Unity.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LMLoseScript : MonoBehaviour
{
    public GameObject LosePanel;

    /// <summary>
    /// Must be run with StartCoroutine, since calling an iterator method directly does nothing.
    /// </summary>
    public IEnumerator showLosePan()
    {
        yield return new WaitForSeconds(1.4f);
        if (LevelSystem.LevelNum != 0)
        {
            // Values 0 to 100; 65 to 100 is 36 outcomes.
            int p = Random.Range(0, 101);
            if(p >= 65)
            {
                AddsManagerr.ShowInterstitial();
            }
        }
        yield return new WaitForSeconds(1f);
        LosePanel.SetActive(true);
    }
}
