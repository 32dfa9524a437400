/*
 * Drives an ad panel's buttons. On enable it shows the no-ads button only while AddsManagerr.NoAds
 * is 0. Each frame it tints the video button bright when a rewarded video is loaded and dark
 * otherwise. GetCoinsForVideo records the reward name before showing the video.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class AdsUICtrl : MonoBehaviour
{
    public GameObject GetCoinsForVideoBut;
    public GameObject NoAdsButton;
    public GameObject LocPan;
    void OnEnable()
    {
        // NoAds values other than 0 or 1 leave the button as it was.
        if(AddsManagerr.NoAds == 0)
        {
            NoAdsButton.SetActive(true);
        }
        else if (AddsManagerr.NoAds == 1)
        {
            NoAdsButton.SetActive(false);
        }
    }
    void Update()
    {
        if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            GetCoinsForVideoBut.GetComponent<Image>().color = new Color32(0, 219, 255, 255);
        }
        else
        {
            GetCoinsForVideoBut.GetComponent<Image>().color = new Color32(0, 56, 65, 255);
        }
    }
    public void GetCoinsForVideo()
    {

        AddsManagerr.RewardName = "GetCoinsInBalloons";
        Appodeal.show(Appodeal.REWARDED_VIDEO);
        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
        GetCoinsForVideoBut.transform.localScale = Vector3.one;
    }
}
