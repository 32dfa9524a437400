// Stand-in for the Appodeal ads SDK's iOS namespace, which the game's factory names in a using
// but never calls: a declaration only.
namespace AppodealAds.Unity.iOS
{
    public class AppodealAdsClient
    {
    }
}
