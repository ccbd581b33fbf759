using UnityEngine;
using Dranovex.CalvoRo;
using UnityEngine.UI;

/// <summary>
/// Singleton with no guard: Instance is null until Awake runs, and if a second copy wakes up it
/// replaces the first.
/// </summary>
public class IAPManager : MonoBehaviour {

    private static IAPManager _instance;
    public static IAPManager Instance
    {
        get
        {
            return _instance;
        }
    }
    //the productID of IAP
    private string productID = "removeads";
    public Text removeADsPrice;
    
    // Use this for initialization
    void Awake () {
        _instance = this;
	}

    void Start()
    {
        GetProductPrice();
    }

    /// <summary>
    /// query the IAP product price
    /// </summary>
    public void GetProductPrice()
    {
        // Info may come back null. In that case the price label keeps whatever text it already
        // showed.
        CalvoRo.QueryPrice(productID, (info) =>{
            if (info != null)
            {
                Debug.Log("商品价格信息 : " + info.priceStr);
                removeADsPrice.text = "" + info.priceStr;
            }
        });
    }


    /// <summary>
    /// buy the IAP product
    /// </summary>
	public void Buy()
    {
        CalvoRo.Buy(productID, (info) => {
            print("购买了" + info.item);
            
            // The banner is hidden and the result panel is refreshed on every purchase callback,
            // even when the flag below is already set.
            AdmobManager.Instance.HideBanner();
            if (GameManager.Instance.currentLayer == 1 && GameManager.Instance.isEnd == true)
            {
                // The out action runs before the in action, so the result panel leaves and then
                // re-enters.
                ActionController.Instance.ResultLayerAdsPanelOutAction();
                ActionController.Instance.ResultLayerAdsPanelInAction();
            }
            // Only the presence of "buyNoAds" is checked, never its value. Because of this, the
            // analytics call runs only on the first purchase callback that finds the key absent.
            if(PlayerPrefs.HasKey("buyNoAds"))
            {
                return;
            }
            else
            {
                PlayerPrefs.SetInt("buyNoAds", 1);
                //Tianti analytics
                string itemID = info.service;
                string itemType = info.item;
                int itemNumber = info.count;
                // The reported price is a fixed 18, not the price returned by QueryPrice.
                float priceRMB = 18f;
                string currency = "All";
                Tianti.AppLogger.onBuy(itemID, itemType, itemNumber, priceRMB, currency);
            }
        });
    }

    /// <summary>
    /// if the IAP product could only be buy once,we should call this when the user change his device
    /// of the net error to query if the player have bought it
    /// </summary>
    public void RestorePurchases()
    {
        // Restore sets the same "buyNoAds" flag as Buy but never reports to analytics.
        CalvoRo.RestorePurchases((info) =>
        {
            print("恢复了" + info.item);
            
            AdmobManager.Instance.HideBanner();
            if (GameManager.Instance.currentLayer == 1 && GameManager.Instance.isEnd == true)
            {
                ActionController.Instance.ResultLayerAdsPanelOutAction();
                ActionController.Instance.ResultLayerAdsPanelInAction();
            }
            if (PlayerPrefs.HasKey("buyNoAds"))
            {
                return;
            }
            else
            {
                PlayerPrefs.SetInt("buyNoAds", 1);
            }
        });
    }
}
