// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.MobileAds: nothing to start. Holds
// the switch a test may use to make every ad fail to load, and what both ad kinds share (Ad).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // What both ad kinds do alike: load on request, and run to their end when shown, then close.
    public abstract class Ad
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load()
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
            Engine.Post(() =>
            {
                Played();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        // What the ad gives once it has played, before it closes.
        protected virtual void Played()
        {
        }
    }

    public class MobileAds
    {
        internal static bool adsAvailable = true;

        public static void Initialize(string appId)
        {
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        // For tests only: false makes every later ad load fail (OnAdFailedToLoad); true (the
        // start value) lets ads load again. Nothing in the game or the host calls it.
        public static void SetAdsAvailableForTests(bool available)
        {
            adsAvailable = available;
        }

        // An ad loads, on the next turn of the loop, when ads are available and the device is online.
        internal static void Load(Action loaded, Action failed)
        {
            Engine.Post(() =>
            {
                if (adsAvailable && Application.internetReachability != NetworkReachability.NotReachable)
                    loaded();
                else
                    failed();
            });
        }
    }
}
