/*
 * Supplies the Appodeal client for the ads API, and always returns the Android implementation
 * whatever the platform.
 */
using AppodealAds.Unity.Android;
using AppodealAds.Unity.Common;
using AppodealAds.Unity.iOS;
using UnityEngine;

namespace AppodealAds.Unity
{
    internal class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
            
        }
    }
}
