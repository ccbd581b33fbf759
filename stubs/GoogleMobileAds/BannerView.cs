// Stand-in for GoogleMobileAds.Api.BannerView of the AdMob Unity plugin: a banner ad.
// LoadAd succeeds at the next frame with a blank ad and raises OnAdLoaded; the banner is on screen
// (AdService.BannerOnScreen) once it is loaded and shown, until Hide or Destroy.
namespace GoogleMobileAds.Api
{
    public class BannerView : Ad
    {
        private bool shown;

        internal bool IsOnScreen
        {
            get { return loaded && shown && !destroyed; }
        }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void Show()
        {
            shown = !destroyed;
        }

        public void Hide()
        {
            shown = false;
        }
    }
}
