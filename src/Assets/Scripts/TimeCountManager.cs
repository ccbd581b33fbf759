/*
 * Runs the once-a-second countdown to the next free skin. It ticks only while no free skin is
 * available, the device is online, and not all skins are collected. Each tick takes one second off
 * newSkinLeftTime, formats it as HH:MM:SS, copies the text to two other labels, and sets a paid
 * price from the time left. When the count reaches zero, haveFreeNewSkin is set, which stops the
 * ticking, and the free-skin widgets are shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeCountManager : MonoBehaviour {
    private static TimeCountManager _instance;
    public static TimeCountManager Instance
    {
        get { return _instance; }
    }
    public Text timeCount;
    public GameObject freeMessage;
    public Text selectSkinTimeCount;
    public GameObject selectSkinFreeTextObj;
    public GameObject selectSkinTimeCountTextObj;
    public GameObject selectSkinTimeCountObj;
    /// <summary>
    /// 是否还有免费skin
    /// </summary>
    public bool haveFreeNewSkin;
    /// <summary>
    /// 新皮肤的剩余时间
    /// </summary>
    public float newSkinLeftTime;
    /// <summary>
    /// 是否可以联网
    /// </summary>
    public bool isConnectToNet;
    public GameObject resultLayuer_TimeCount;
    public GameObject resultLayer_FreeMessage;
    public GameObject resultLayer_WatchAD;
    public GameObject getEggLayer_WatchAD;
    public Text resultLayer_TimeCount;
    public Text getEggBtnText;
    /// <summary>
    /// Seconds left until the next tick; it starts at 1.
    /// </summary>
    private float currentTime=1.0f;
    public int currentBuySkinPrice=20;
    private void Awake()
    {
        _instance = this;
    }
    void Start () {
        // Seeds PlayerPrefs defaults on first launch so that later GetInt calls and increments
        // start from known values.
        if (PlayerPrefs.HasKey("getFreeSkinListNum"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("getFreeSkinListNum", 0);
        }
        CAFunction.Instance.GetRemoteTime();
        if (PlayerPrefs.HasKey("alreadyWatchADToReduceTime"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("alreadyWatchADToReduceTime", 1);
        }
    }

    void Update()
    {
        if (!haveFreeNewSkin && isConnectToNet&&!PlayerPrefs.HasKey("isAllSkinUnlock"))
        {

            if (currentTime > 0)
            {
                currentTime -= Time.deltaTime;
            }
            else
            {
                #region 每秒做的事情
                NewSkinLeftTimeCalculate();
                currentTime = 1.0f;
                if (newSkinLeftTime <= 0)
                {
                    haveFreeNewSkin = true;
                    timeCount.text = LanguageTextConfig.Instance.TimeCount_FreeTitle;
                    freeMessage.SetActive(false);
                    selectSkinFreeTextObj.SetActive(true);
                    selectSkinTimeCountTextObj.SetActive(false);
                    selectSkinTimeCountObj.SetActive(false);
                    resultLayuer_TimeCount.SetActive(false);
                    resultLayer_FreeMessage.SetActive(true);
                    resultLayer_WatchAD.SetActive(false);
                    getEggLayer_WatchAD.SetActive(false);
                    // Once a skin is free again, the paid price goes back to 20.
                    getEggBtnText.text = "" + 20;
                    currentBuySkinPrice = 20;
                }
                else
                {
                    // Costs 2 per started block of 4320 seconds left. For example, 10000 s gives
                    // ceil(2.31) = 3 blocks, so the price is 6.
                    int cacula = Mathf.CeilToInt(newSkinLeftTime / 4320) * 2;
                    getEggBtnText.text = "" + cacula;
                    currentBuySkinPrice = cacula;
                }
                // This runs in both branches, so after the switch to free the other labels also
                // show the free title.
                selectSkinTimeCount.text = timeCount.text;
                resultLayer_TimeCount.text = timeCount.text;
                #endregion
            }
        }

    }

    /// <summary>
    /// Clamps each part at 0 and zero-pads single digits. For example, 1, 2 and 5 become
    /// "01:02:05".
    /// </summary>
    public void TimeCountDoubleNum(float hour, float min, float sec)
    {
        if (hour < 0)
        {
            hour = 0;
        }
        if (min < 0)
        {
            min = 0;
        }
        if (sec < 0)
        {
            sec = 0;
        }
        string strHour = hour.ToString();
        string strMin = min.ToString();
        string strSec = sec.ToString();
        if (hour < 10)
        {
            strHour = "0" + strHour;
        }
        if (min < 10)
        {
            strMin = "0" + strMin;
        }
        if (sec < 10)
        {
            strSec = "0" + strSec;
        }
        timeCount.text = strHour + ":" + strMin + ":" + strSec;
    }

    public void NewSkinLeftTimeCalculate()
    {
        // Takes one second off before splitting the rest. For example, 3725 s becomes 1 hour, 2
        // minutes and 5 seconds.
        newSkinLeftTime -= 1;
        float hour=Mathf.Floor(newSkinLeftTime/3600);
        float min=Mathf.Floor((newSkinLeftTime-hour*3600)/60);
        float sec=(newSkinLeftTime-hour*3600)%60;
        TimeCountDoubleNum(hour,min,sec);
    }

    public void shouldShowOpenPushPanel()
    {
        // Fires only when exactly 2 free skins have been drawn, not on every draw after that.
        if (PlayerPrefs.GetInt("getSkinCount")==2&&PlayerPrefs.HasKey("getSkinCount"))
        {
            ActionController.Instance.PushOpenLayerInAction();
        }
    }
}
