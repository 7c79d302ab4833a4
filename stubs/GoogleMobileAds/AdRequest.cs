// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.AdRequest: an ad request carries
// nothing the stand-in ad service needs.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
