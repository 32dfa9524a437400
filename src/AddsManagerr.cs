/*
 * Shows Appodeal interstitials and rewarded videos, and grants the reward when a rewarded video
 * finishes. ShowRewardVideo first stores which button asked for the video in the static
 * RewardName. The SDK callback onRewardedVideoFinished then branches on that name. It raises the
 * matching watch counter or currency held in another manager's static field and saves it to
 * PlayerPrefs under the same key. Start must run before ShowInterstitial for the saved NoAds flag
 * to take effect.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddsManagerr : MonoBehaviour, IRewardedVideoAdListener
{
    private const string appKey = "YOUR_APPODEAL_APP_KEY";
    /// <summary>
    /// Stays set after the reward is granted, so it holds the latest request until the next
    /// ShowRewardVideo call.
    /// </summary>
    public static string RewardName;//нажатая кнопка
    public GameObject CoinsParticle;
    /// <summary>
    /// Read from PlayerPrefs in Start. Any value other than 0 suppresses interstitials. Until Start
    /// runs it is 0.
    /// </summary>
    public static int NoAds;

    void Start()
    {
        InitAds();
        NoAds = PlayerPrefs.GetInt("NoAds");
    }

    public void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        // Registering this object makes the on* methods below receive every rewarded video event.
        Appodeal.setRewardedVideoCallbacks(this);
    }

    public static void ShowInterstitial()
    {
        // Static, so any script can call it without a reference. Rewarded videos are shown
        // whatever NoAds holds.
        if(NoAds ==0) Appodeal.show(Appodeal.INTERSTITIAL);
    }

    public void ShowRewardVideo(string name)
    {
        // Must be stored before the show call, because the reward branch is picked from this value
        // when the SDK reports that the video finished.
        RewardName = name;
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// The amount and name sent by the SDK are ignored, and the reward comes only from RewardName.
    /// A name that matches no branch grants nothing.
    /// </summary>
    public void onRewardedVideoFinished(double amount, string name)
    {
        if (RewardName == "GetClockBalloon")
        {
            BallonsManager.clockBallAdsWatchCount++;
            PlayerPrefs.SetInt("clockBallAdsWatchCount", BallonsManager.clockBallAdsWatchCount);
        }
        else if (RewardName == "GetCloudBalloon")
        {
            BallonsManager.cloudBallAdsWatchCount++;
            PlayerPrefs.SetInt("cloudBallAdsWatchCount", BallonsManager.cloudBallAdsWatchCount);
        }
        else if(RewardName == "GetPlanetBalloon")
        {
            BallonsManager.planetBallAdsWatchCount++;
            PlayerPrefs.SetInt("planetBallAdsWatchCount", BallonsManager.planetBallAdsWatchCount);
        }
        else if(RewardName == "GetPlanetGreenBalloon")
        {
            BallonsManager.planetGreenBallAdsWatchCount++;
            PlayerPrefs.SetInt("planetGreenBallAdsWatchCount", BallonsManager.planetGreenBallAdsWatchCount);
        }
        else if(RewardName == "GetCoinsInBalloons")
        {
            // A fixed reward, so a balance of 30 becomes 42.
            MoneyScript.intCristals += 12;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
            StartCoroutine(CoinsPartInst());
        }
        else if(RewardName == "GetHairDryer")
        {
            InstrumentManager.toolsAdsWatchCount[0]++;
            PlayerPrefs.SetInt("toolsAdsWatchCount0", InstrumentManager.toolsAdsWatchCount[0]);
        }
        else if (RewardName == "GetVacCleaner")
        {
            InstrumentManager.toolsAdsWatchCount[1]++;
            PlayerPrefs.SetInt("toolsAdsWatchCount1", InstrumentManager.toolsAdsWatchCount[1]);
        }
        else if (RewardName == "GetHeadGun")
        {
            InstrumentManager.toolsAdsWatchCount[2]++;
            PlayerPrefs.SetInt("toolsAdsWatchCount2", InstrumentManager.toolsAdsWatchCount[2]);
        }
        else if(RewardName == "ForestLocation")
        {
            LocationsManager.forestLocAdsWatchCount++;
            PlayerPrefs.SetInt("forestLocAdsWatchCount", LocationsManager.forestLocAdsWatchCount);
        }
        else if(RewardName == "ContinueGameInArcade")
        {
            // GameObject.Find only sees active objects, so LosePanel must be active when the video
            // ends.
            GameObject.Find("LosePanel").GetComponent<GameContinue>().ContinueGame();
        }
        else if(RewardName == "ContinueGameInLevels")
        {

        }
        else if (RewardName == "CollectX2Coins")
        {
            // Adds the run's coin count to the saved balance. For example, a count of 25 turns a
            // balance of 100 into 125.
            MoneyScript.intCristals += BallContact.CoinsInOneGame;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
            StartCoroutine(CollectX2Part());
        }
        else if (RewardName == "CollectX2Gift")
        {
            // PresentUI on the main camera does the doubling itself; this branch only adds the
            // coin effect.
            Camera.main.GetComponent<PresentUI>().CollecX2();
            StartCoroutine(CoinsPartInst());
        }
    }

    IEnumerator CoinsPartInst()
    {
        yield return new WaitForSeconds(1f);
        // Spawned at the world origin one second after the reward. Its sound follows the saved
        // soundsVolume setting.
        GameObject coins = Instantiate(CoinsParticle, Vector3.zero, Quaternion.identity);
        coins.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundsVolume");
    }

    IEnumerator CollectX2Part()
    {
        yield return new WaitForSeconds(1f);
        // Placed at x 0 and z -5, 15 units above the world height of the Canvas position as
        // converted by the main camera's child at index 2. That child must stay a Camera at that
        // index.
        GameObject coins = Instantiate(CoinsParticle, new Vector3(0, Camera.main.transform.GetChild(2).GetComponent<Camera>().ScreenToWorldPoint(GameObject.Find("Canvas").transform.position).y + 15 ,-5), Quaternion.identity);
        coins.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundsVolume");
    }

    #region NotNeed
    /// <summary>
    /// The remaining listener callbacks are required by IRewardedVideoAdListener and do nothing.
    /// </summary>
    public void onRewardedVideoLoaded(bool precache)
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoClosed(bool finished)
    {
    }

    public void onRewardedVideoExpired()
    {
    }
    #endregion

}
