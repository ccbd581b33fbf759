// Stand-in for the AdMob ad service that the GoogleMobileAds Unity plugin reaches on the phone.
// It holds what is on screen (read by host/ and tests) and answers ad loads at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class AdService
    {
        /// <summary>How many interstitials have been shown since the world was reset.</summary>
        public static int InterstitialsShown;

        /// <summary>An interstitial covers the screen (from Show until it closes at the next frame).</summary>
        public static bool InterstitialOnScreen;

        /// <summary>A loaded banner is shown (Show called, not hidden or destroyed since).</summary>
        public static bool BannerOnScreen
        {
            get { return ads.Exists(ad => ad is BannerView && ((BannerView)ad).IsOnScreen); }
        }

        internal static readonly List<Ad> ads = new List<Ad>();
        private static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        static AdService()
        {
            Driver.Tick += OnTick;
            Driver.WorldReset += OnWorldReset;
        }

        /// <summary>Runs the action at the end of a later frame than the current one.</summary>
        internal static void AtNextFrame(Action action)
        {
            pending.Add(new KeyValuePair<int, Action>(Driver.FrameCount, action));
        }

        private static void OnTick()
        {
            List<Action> due = new List<Action>();
            for (int i = 0; i < pending.Count; i++)
            {
                if (pending[i].Key < Driver.FrameCount)
                {
                    due.Add(pending[i].Value);
                    pending.RemoveAt(i);
                    i--;
                }
            }
            foreach (Action action in due)
            {
                action();
            }
        }

        private static void OnWorldReset()
        {
            pending.Clear();
            foreach (Ad ad in ads.ToArray())
            {
                ad.Destroy();
            }
            InterstitialsShown = 0;
            InterstitialOnScreen = false;
        }
    }

    // What a banner and an interstitial share: loading (a blank ad at the next frame), the events, Destroy.
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        // Never raised here: every load succeeds and the user's taps on the ad are not simulated.
#pragma warning disable 67
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        protected bool loaded;
        protected bool destroyed;

        protected Ad()
        {
            AdService.ads.Add(this);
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
                Raise(OnAdLoaded);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            AdService.ads.Remove(this);
        }

        protected void Opened()
        {
            Raise(OnAdOpening);
        }

        protected void Closed()
        {
            Raise(OnAdClosed);
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
