/*
 * Contract for an ad loader that takes a request and reports, through events, either a failure or
 * a loaded custom native template ad.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an AdLoader for a native app install or custom native ad.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
