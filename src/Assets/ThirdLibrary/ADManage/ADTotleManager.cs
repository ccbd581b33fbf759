/*
 * A lazily created singleton wraps Google Mobile Ads banners and interstitials. Each Request
 * method destroys the previous ad, makes a new one, forwards its five events to the manager's own
 * events, and starts loading it. The banner's loaded flag is set only by the current banner's load
 * event. ShowBanner, HideBanner and DestroyBanner report success and an ADErrorType through an
 * optional callback. A closed interstitial requests its own replacement, so after the first
 * RequestInterstitial a new one keeps loading. The Clear methods drop the manager's subscribers
 * but leave the handlers on the ads themselves.
 */
using System;
using GoogleMobileAds.Api;

namespace Dranovex.AD
{
    /// <summary>
    /// 广告总管理: 通过 AdMob 请求、显示、隐藏横幅和插页广告.
    /// </summary>
    public class ADTotleManager
    {
        public const string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
        public const string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        /// <summary>
        /// Scene.Build sets this to null, so the next Instance access makes a new manager with no
        /// subscribers and no ads.
        /// </summary>
        private static ADTotleManager _instance;
        public static ADTotleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ADTotleManager();
                }
                return _instance;
            }
        }

        public event EventHandler<EventArgs> OnBannerAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnBannerAdFailedToLoad;
        public event EventHandler<EventArgs> OnBannerAdOpening;
        public event EventHandler<EventArgs> OnBannerAdClosed;
        public event EventHandler<EventArgs> OnBannerAdLeavingApplication;

        public event EventHandler<EventArgs> OnInterstitialAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnInterstitialAdFailedToLoad;
        public event EventHandler<EventArgs> OnInterstitialAdOpening;
        public event EventHandler<EventArgs> OnInterstitialAdClosed;
        public event EventHandler<EventArgs> OnInterstitialAdLeavingApplication;

        private BannerView bannerView;
        private bool isBannerLoaded;
        private InterstitialAd interstitial;

        /// <summary>
        /// Private, so Instance is the only way to get a manager.
        /// </summary>
        private ADTotleManager()
        {
        }

        private AdRequest CreateAdRequest()
        {
            // A new request with no options is built for each load.
            return new AdRequest.Builder().Build();
        }

        ///横幅（Banner）

        /// <summary>
        /// 请求banner广告, 替换之前的banner.
        /// </summary>
        public void RequestBanner()
        {
            if (bannerView != null)
            {
                // The old banner is destroyed before its replacement is made; its handlers stay
                // attached to it.
                bannerView.Destroy();
            }
            // Reset here, so Show and Hide answer NotLoaded until the new banner's load event
            // arrives.
            isBannerLoaded = false;
            BannerView banner = new BannerView(bannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            bannerView = banner;
            banner.OnAdLoaded += (sender, args) =>
            {
                // A late load event from a replaced banner must not mark the current one loaded.
                // The event is still forwarded either way.
                if (bannerView == banner)
                {
                    isBannerLoaded = true;
                }
                if (OnBannerAdLoaded != null)
                {
                    OnBannerAdLoaded(sender, args);
                }
            };
            banner.OnAdFailedToLoad += (sender, args) =>
            {
                if (OnBannerAdFailedToLoad != null)
                {
                    OnBannerAdFailedToLoad(sender, args);
                }
            };
            banner.OnAdOpening += (sender, args) =>
            {
                if (OnBannerAdOpening != null)
                {
                    OnBannerAdOpening(sender, args);
                }
            };
            banner.OnAdClosed += (sender, args) =>
            {
                if (OnBannerAdClosed != null)
                {
                    OnBannerAdClosed(sender, args);
                }
            };
            banner.OnAdLeavingApplication += (sender, args) =>
            {
                if (OnBannerAdLeavingApplication != null)
                {
                    OnBannerAdLeavingApplication(sender, args);
                }
            };
            banner.LoadAd(CreateAdRequest());
        }

        /// <summary>
        /// 显示banner广告.
        /// </summary>
        public void ShowBanner(Action<bool, ADErrorType> callback)
        {
            // NotRequested is checked before NotLoaded, so a banner that was never requested never
            // reports NotLoaded.
            ADErrorType errorType = BannerError();
            if (errorType == ADErrorType.None)
            {
                bannerView.Show();
            }
            // The callback runs on failure as well, with false and the error type. A null callback
            // is skipped.
            Answer(callback, errorType);
        }

        /// <summary>
        /// 隐藏banner广告.
        /// </summary>
        public void HideBanner(Action<bool, ADErrorType> callback)
        {
            ADErrorType errorType = BannerError();
            if (errorType == ADErrorType.None)
            {
                bannerView.Hide();
            }
            Answer(callback, errorType);
        }

        /// <summary>
        /// 销毁banner广告.
        /// </summary>
        public void DestroyBanner(Action<bool, ADErrorType> callback)
        {
            // Once destroyed, bannerView is null, so later Show and Hide calls report NotRequested
            // until RequestBanner runs again.
            if (bannerView == null)
            {
                Answer(callback, ADErrorType.NotRequested);
                return;
            }
            bannerView.Destroy();
            bannerView = null;
            isBannerLoaded = false;
            Answer(callback, ADErrorType.None);
        }

        /// <summary>
        /// 清除横幅广告事件.
        /// </summary>
        public void ClearBannerEvents()
        {
            // Setting the event to null inside the declaring class removes every subscriber at
            // once.
            OnBannerAdLoaded = null;
            OnBannerAdFailedToLoad = null;
            OnBannerAdOpening = null;
            OnBannerAdClosed = null;
            OnBannerAdLeavingApplication = null;
        }

        private ADErrorType BannerError()
        {
            if (bannerView == null)
            {
                return ADErrorType.NotRequested;
            }
            if (!isBannerLoaded)
            {
                return ADErrorType.NotLoaded;
            }
            return ADErrorType.None;
        }

        private void Answer(Action<bool, ADErrorType> callback, ADErrorType errorType)
        {
            if (callback != null)
            {
                // The first argument is true only when the error type is None.
                callback(errorType == ADErrorType.None, errorType);
            }
        }

        ///插页（Interstitial）

        /// <summary>
        /// 请求插页广告, 替换之前的插页; 插页关闭后自动请求下一个.
        /// </summary>
        public void RequestInterstitial()
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
            InterstitialAd ad = new InterstitialAd(interstitialAdUnitId);
            interstitial = ad;
            ad.OnAdLoaded += (sender, args) =>
            {
                if (OnInterstitialAdLoaded != null)
                {
                    OnInterstitialAdLoaded(sender, args);
                }
            };
            ad.OnAdFailedToLoad += (sender, args) =>
            {
                if (OnInterstitialAdFailedToLoad != null)
                {
                    OnInterstitialAdFailedToLoad(sender, args);
                }
            };
            ad.OnAdOpening += (sender, args) =>
            {
                if (OnInterstitialAdOpening != null)
                {
                    OnInterstitialAdOpening(sender, args);
                }
            };
            ad.OnAdClosed += (sender, args) =>
            {
                if (OnInterstitialAdClosed != null)
                {
                    OnInterstitialAdClosed(sender, args);
                }
                // Only the current ad requests a replacement when it closes, and only after the
                // close event has been forwarded. A replaced ad closing does not start another
                // load.
                if (interstitial == ad)
                {
                    RequestInterstitial();
                }
            };
            ad.OnAdLeavingApplication += (sender, args) =>
            {
                if (OnInterstitialAdLeavingApplication != null)
                {
                    OnInterstitialAdLeavingApplication(sender, args);
                }
            };
            ad.LoadAd(CreateAdRequest());
        }

        /// <summary>
        /// 显示插页广告 (加载完毕时).
        /// </summary>
        public void ShowInterstitial()
        {
            // Does nothing when no interstitial is loaded; callers that need to know should ask
            // IsInterstitialLoaded first.
            if (IsInterstitialLoaded())
            {
                interstitial.Show();
            }
        }

        /// <summary>
        /// 插页广告是否加载完毕.
        /// </summary>
        public bool IsInterstitialLoaded()
        {
            // Returns false before any request, and after a request until the ad reports that it
            // has loaded.
            return interstitial != null && interstitial.IsLoaded();
        }

        /// <summary>
        /// 清除插页广告事件.
        /// </summary>
        public void ClearAllInterstitialEvents()
        {
            OnInterstitialAdLoaded = null;
            OnInterstitialAdFailedToLoad = null;
            OnInterstitialAdOpening = null;
            OnInterstitialAdClosed = null;
            OnInterstitialAdLeavingApplication = null;
        }
    }
}
