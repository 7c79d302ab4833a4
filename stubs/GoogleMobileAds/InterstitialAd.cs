// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.InterstitialAd, no network: loads on
// request on the next frame (or fails to, offline or when a test made ads unavailable); Show
// plays it to its end on the next frame: closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            MobileAds.Load(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Engine.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
