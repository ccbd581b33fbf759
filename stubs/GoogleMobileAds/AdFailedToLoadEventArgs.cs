// Stand-in for GoogleMobileAds.Api.AdFailedToLoadEventArgs of the AdMob Unity plugin: why an ad did not load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
