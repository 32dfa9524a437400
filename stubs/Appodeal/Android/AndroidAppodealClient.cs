// Stand-in for the Appodeal ads SDK's Android client, playing the ad network: the types given to
// initialize are loaded, a shown interstitial is counted, and a shown rewarded video is watched
// to the end by the viewer.
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        public static int InterstitialsShown;

        int loadedTypes;
        IRewardedVideoAdListener rewardedVideoListener;

        public void initialize(string appKey, int adTypes)
        {
            loadedTypes |= adTypes;
        }

        public void disableLocationPermissionCheck()
        {
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            if ((adTypes & Appodeal.INTERSTITIAL) != 0)
            {
                InterstitialsShown++;
            }
            if ((adTypes & Appodeal.REWARDED_VIDEO) != 0 && rewardedVideoListener != null)
            {
                rewardedVideoListener.onRewardedVideoShown();
                rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                rewardedVideoListener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public bool isLoaded(int adTypes)
        {
            return (loadedTypes & adTypes) == adTypes;
        }
    }
}
