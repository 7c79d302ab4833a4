// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api event arguments: the game reads
// nothing from them.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
