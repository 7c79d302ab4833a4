// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.MobileAds: nothing to start. Holds
// the switch a test may use to make every ad fail to load.
namespace GoogleMobileAds.Api
{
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
        internal static void Load(System.Action loaded, System.Action failed)
        {
            UnityEngine.Engine.Post(() =>
            {
                if (adsAvailable && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
                    loaded();
                else
                    failed();
            });
        }
    }
}
