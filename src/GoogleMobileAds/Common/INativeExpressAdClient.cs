/*
 * Contract for a native express ad view: create it, load a request, then show, hide or destroy it,
 * with events reporting load, failure, opening, closing and leaving the app.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId,
                GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);

        /// <summary>
        /// This overload places the view at explicit x and y coordinates instead of a preset
        /// AdPosition.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId,
                GoogleMobileAds.Api.AdSize adSize, int x, int y);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
