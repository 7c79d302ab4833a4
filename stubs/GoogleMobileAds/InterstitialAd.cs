// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.InterstitialAd, no network: loads on
// request on the next frame (or fails to, offline or when a test made ads unavailable); Show
// plays it to its end on the next frame: closed.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        // Nothing native is held here.
        public void Destroy()
        {
        }
    }
}
