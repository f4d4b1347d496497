/*
 * Starts the mobile ads SDK for the given app ID.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);      
    }
}
