// Stand-in for the Appodeal ads SDK: the client interface behind the Appodeal API.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        void disableLocationPermissionCheck();
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
        bool show(int adTypes);
        bool isLoaded(int adTypes);
    }
}
