/*
 * Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): a requested banner or
 * interstitial loads one frame later; Show raises opening, then closed, as if the viewer closed it.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public override string ToString() => Width + "x" + Height;
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string id;
        bool destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            id = adUnitId;
            Engine.Write("Ads banner " + id + " " + size + " at " + position);
        }

        /// <summary>
        /// The real plugin fetches the ad over the network and can raise OnAdFailedToLoad. Here the
        /// request is ignored, OnAdFailedToLoad is never raised, and a banner that was not
        /// destroyed always loads on the next frame.
        /// </summary>
        public void LoadAd(AdRequest request) =>
            Engine.NextFrame(() => { if (!destroyed) { Engine.Write("Ads banner loaded"); OnAdLoaded?.Invoke(this, EventArgs.Empty); } });
        public void Show() => Engine.Write("Ads banner shown");
        public void Hide() => Engine.Write("Ads banner hidden");
        public void Destroy() { destroyed = true; Engine.Write("Ads banner destroyed"); }
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request) => Engine.NextFrame(() =>
        {
            if (destroyed) return;
            loaded = true;
            Engine.Write("Ads interstitial loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });
        public bool IsLoaded() => loaded;
        /// <summary>
        /// The real interstitial raises OnAdClosed only when the viewer dismisses the full-screen
        /// ad. Here OnAdOpening and OnAdClosed both fire before Show returns.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Write("Ads interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Engine.Write("Ads interstitial closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { destroyed = true; loaded = false; }
    }
}
