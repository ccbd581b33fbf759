// Stand-in for GoogleMobileAds.Api.InterstitialAd of the AdMob Unity plugin: a full-screen ad.
// LoadAd succeeds at the next frame with a blank ad and raises OnAdLoaded; Show counts it in
// AdService.InterstitialsShown, raises OnAdOpening, and the ad closes (OnAdClosed) at the next frame.
// A shown ad is used up: it must be loaded again (a new InterstitialAd) to be shown again.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        // Never raised here: every load succeeds and the user's tap on the ad is not simulated.
#pragma warning disable 67
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        private static readonly List<InterstitialAd> live = new List<InterstitialAd>();

        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            AdService.Hook();
            live.Add(this);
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
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            AdService.AtNextFrame(() =>
            {
                AdService.InterstitialOnScreen = false;
                if (!destroyed && OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            destroyed = true;
            live.Remove(this);
        }

        internal static void DestroyAll()
        {
            foreach (InterstitialAd ad in live.ToArray())
            {
                ad.Destroy();
            }
            live.Clear();
        }
    }
}
