// Stand-in for GoogleMobileAds.Api.InterstitialAd of the AdMob Unity plugin: a full-screen ad.
// LoadAd succeeds at the next frame with a blank ad and raises OnAdLoaded; Show counts it in
// AdService.InterstitialsShown, raises OnAdOpening, and the ad closes (OnAdClosed) at the next frame.
// A shown ad is used up: it must be loaded again (a new InterstitialAd) to be shown again.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            loaded = false;
            AdService.InterstitialsShown++;
            AdService.InterstitialOnScreen = true;
            UnityEngine.Debug.Log("[AdMob] interstitial shown (" + AdService.InterstitialsShown + ")");
            Opened();
            AdService.AtNextFrame(() =>
            {
                AdService.InterstitialOnScreen = false;
                if (!destroyed)
                {
                    Closed();
                }
            });
        }
    }
}
