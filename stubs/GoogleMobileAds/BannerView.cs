// Stand-in for GoogleMobileAds.Api.BannerView of the AdMob Unity plugin: a banner ad.
// LoadAd succeeds at the next frame with a blank ad and raises OnAdLoaded; the banner is on screen
// (AdService.BannerOnScreen) once it is loaded and shown, until Hide or Destroy.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        // Never raised here: every load succeeds and the user's taps on the ad are not simulated.
#pragma warning disable 67
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        private bool loaded;
        private bool shown;
        private bool destroyed;

        internal bool IsOnScreen
        {
            get { return loaded && shown && !destroyed; }
        }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdService.AddBanner(this);
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }
            AdService.AtNextFrame(() =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = true;
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public void Show()
        {
            if (!destroyed)
            {
                shown = true;
            }
        }

        public void Hide()
        {
            shown = false;
        }

        public void Destroy()
        {
            destroyed = true;
            shown = false;
            AdService.RemoveBanner(this);
        }
    }
}
