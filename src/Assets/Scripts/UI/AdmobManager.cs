/*
 * Wraps the ADTotleManager ad service in a scene singleton that requests, shows and hides banner
 * and interstitial ads. Awake publishes the instance. Start registers the event handlers before
 * making the first banner and interstitial requests, so the load callbacks are attached when
 * results come back. A banner is shown as soon as it loads, and a failed banner load sends another
 * request at once.
 */
using UnityEngine;
using Dranovex.AD;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; stays null until one runs.
    /// </summary>
    private static AdmobManager _instance;
    public static AdmobManager Instance
    {
        get
        {
            return _instance;
        }
    }


    void Awake()
    {
        _instance = this;
    }

    void Start()
    {   
        RegisterEvents();
        RequestBanner();
        RequestInterstitial();
    }

     ///横幅（Banner）

    /// <summary>
    /// 请求banner广告.
    /// </summary>
    public void RequestBanner()
    {
        ADTotleManager.Instance.RequestBanner();
    }

    /// <summary>
    /// 显示banner广告.
    /// </summary>
    public void ShowBanner()
    {
        // No banner is shown once the buyNoAds key exists in PlayerPrefs, whatever its value, or
        // while TimeCountManager reports no network.
        if (PlayerPrefs.HasKey("buyNoAds") || !TimeCountManager.Instance.isConnectToNet)
            return;
        ADTotleManager.Instance.ShowBanner( (bool result, ADErrorType errorType) =>
        {
            Debug.Log(string.Format("显示横幅广告结果 : {0}, 错误类型 : {1}", result, errorType));
        });
    }

    /// <summary>
    /// 隐藏banner广告.
    /// </summary>
    public void HideBanner()
    {
        ADTotleManager.Instance.HideBanner((bool result, ADErrorType errorType) =>
        {
            Debug.Log(string.Format("隐藏横幅广告结果 : {0}, 错误类型 : {1}", result, errorType));
        });
    }

    /// <summary>
    /// 销毁banner广告.
    /// </summary>
    public void DestroyBanner()
    {
        ADTotleManager.Instance.DestroyBanner( (bool result, ADErrorType errorType) =>
        {
            Debug.Log(string.Format("销毁横幅广告结果 : {0}, 错误类型 : {1}", result, errorType));
        });
    }

    ///插页（Interstitial）
    /// <summary>
    /// 请求插页广告.
    /// </summary>
    public void RequestInterstitial()
    {
        ADTotleManager.Instance.RequestInterstitial();
    }

    /// <summary>
    /// 显示插页广告.
    /// </summary>
    public void ShowInterstitial()
    {
        // Makes no load check itself; callers can test IsInterstitialLoaded first.
        ADTotleManager.Instance.ShowInterstitial();
    }

    /// <summary>
    /// 插页广告是否加载完毕.
    /// </summary>
    public bool IsInterstitialLoaded()
    {
        return ADTotleManager.Instance.IsInterstitialLoaded();
    }

    /// <summary>
    /// 清除所有广告事件.
    /// </summary>
    public void ClearAllEvents()
    {
        // After this, banners stop showing on load and failed loads are not retried until
        // RegisterEvents runs again.
        ADTotleManager.Instance.ClearBannerEvents();
        ADTotleManager.Instance.ClearAllInterstitialEvents();
    }

    /// <summary>
    /// 注册广告事件.
    /// </summary>
    public void RegisterEvents()
    {
        print("注册广告事件");
        // Handlers are attached with +=, so each call to RegisterEvents adds another copy and
        // every event then runs all copies.
        ADTotleManager.Instance.OnBannerAdLoaded += (sender, args) =>
        {
            Debug.Log("加载横幅广告完毕");
            ShowBanner();
        };

        ADTotleManager.Instance.OnBannerAdFailedToLoad += (sender, args) =>
        {
            Debug.Log("加载横幅广告失败");
            // Each failed load requests again with no delay and no retry limit.
            RequestBanner();
        };

        ADTotleManager.Instance.OnBannerAdLeavingApplication += (sender, args) =>
        {
            Debug.Log("点击广告跳转");
        };

        ADTotleManager.Instance.OnBannerAdClosed += (sender, args) =>
        {
            Debug.Log("关闭横幅广告");
        };

        ADTotleManager.Instance.OnBannerAdOpening += (sender, args) =>
        {
            Debug.Log("打开横幅广告");
        };

        // The interstitial handlers only log; nothing here requests a new interstitial after one
        // closes.
        ADTotleManager.Instance.OnInterstitialAdClosed += (sender, args) =>
        {
            Debug.Log("关闭插页广告");
        };
        ADTotleManager.Instance.OnInterstitialAdFailedToLoad += (sender, args) =>
        {
            Debug.Log("插页广告加载失败");
        };
        ADTotleManager.Instance.OnInterstitialAdLeavingApplication += (sender, args) =>
        {
            Debug.Log("点击插页广告跳转");
        };
        ADTotleManager.Instance.OnInterstitialAdLoaded += (sender, args) =>
        {
            Debug.Log("插页广告加载完毕");
        };
        ADTotleManager.Instance.OnInterstitialAdOpening += (sender, args) =>
        {
            Debug.Log("开始显示插页广告");
        };
    }
}
