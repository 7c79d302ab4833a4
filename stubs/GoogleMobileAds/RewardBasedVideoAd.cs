// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.RewardBasedVideoAd, no network: an
// ad loads on request on the next frame (or fails to, offline or when a test made ads
// unavailable); Show plays it to its end on the next frame: rewarded, then closed.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : Ad
    {
        static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override void Played()
        {
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
