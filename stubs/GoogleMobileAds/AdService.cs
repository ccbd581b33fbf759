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
            get
            {
                foreach (BannerView banner in banners)
                {
                    if (banner.IsOnScreen)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private static readonly List<BannerView> banners = new List<BannerView>();
        private static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
        private static bool hooked;

        internal static void AddBanner(BannerView banner)
        {
            Hook();
            banners.Add(banner);
        }

        internal static void RemoveBanner(BannerView banner)
        {
            banners.Remove(banner);
        }

        /// <summary>Runs the action at the end of a later frame than the current one.</summary>
        internal static void AtNextFrame(Action action)
        {
            Hook();
            pending.Add(new KeyValuePair<int, Action>(Driver.FrameCount, action));
        }

        internal static void Hook()
        {
            if (hooked)
            {
                return;
            }
            hooked = true;
            Driver.Tick += OnTick;
            Driver.WorldReset += OnWorldReset;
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
            foreach (BannerView banner in banners.ToArray())
            {
                banner.Destroy();
            }
            banners.Clear();
            InterstitialAd.DestroyAll();
            InterstitialsShown = 0;
            InterstitialOnScreen = false;
        }
    }
}
