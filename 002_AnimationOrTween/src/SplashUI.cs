using UnityEngine;
using TalkingData;
public class SplashUI : MonoBehaviour
{

    public static readonly string RemoveAdsID = "com.xmoto.removebanner";                       // Amazon use this
    public static readonly string WP_RemoveAdsID = "xm_prop_removebanner";                       // Nokia Store use this
    public static readonly string melrarelItemId = "1118";
    public static readonly string RemoveAdsName = "Remove Banner";

    public static bool processing = false;
    private UILabel prompt;
    private TweenColor color;
    private bool isFirst = true;

    public GameObject holidayGiftUI;
    public GameObject dailyBonusUI;
    public GameObject processingUI;
    void Awake()
    {
        prompt = gameObject.transform.FindChild("PromptLabel").GetComponent<UILabel>();
        color = gameObject.transform.FindChild("PromptLabel").GetComponent<TweenColor>();
        if (GameConfig.gameFirstLoad)
        {
            color.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }
	// Use this for initialization
	void Start () 
    {
        color.enabled = true;
        isFirst = false;
        PrepareProductInfo();
        HideRemoveAds();
        GameDataManger.HideEventArgs += SplashUI_HideEventArgs;
	}

    void Update()
    {
        if (processingUI == null)
        {
            return;
        }

        if (processing && !processingUI.activeSelf)
        {
            processingUI.SetActive(true);
        }

        if (!processing && processingUI.activeSelf)
        {
            processingUI.SetActive(false);
        }
    }

    void OnDestroy()
    {
        GameDataManger.HideEventArgs -= SplashUI_HideEventArgs;
    }

    void SplashUI_HideEventArgs(object sender, System.EventArgs e)
    {
        HideRemoveAds();
    }
    void PrepareProductInfo()
    {
        ProductProperties.AddProductInfo(RemoveAdsID, 11.940001f, "Remove Ads");
    }

    void GameStart()
    {
        GameConfig.currentMode = SceneMode.MainMenu;
        gameObject.SetActive(false);
        GameConfig.gameFirstLoad = false;
        GameConfig.firstTouch = true;
        dailyBonusUI.GetComponent<DailyBonus>().ProcessDailyBonus();
        
        bool christmasBonusAdapted = PlayerGameStatusSys.GetBool(GameKey.HolidayGift.ToString() + "_Christmas");
        int today = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        if (!christmasBonusAdapted && today >= HolidayGift.from && today <= HolidayGift.to)
        {
            holidayGiftUI.SetActive(true);
        }
    }
    public void BackToSplash()
    {
        GameConfig.currentMode = SceneMode.Splash;
        gameObject.SetActive(true);
        GameConfig.gameFirstLoad = true;
        GameConfig.firstTouch = false;
        
    }
    void HideRemoveAds()
    {
        if (GameDataManger.GetRemoveAd() == 1)
        {
            transform.FindChild("RemoveAds").gameObject.SetActive(false);
        }
    }

    void TalkingData()
    {
        
        Debug.Log("Name: " + RemoveAdsName + "  价格: " + (ProductProperties.GetPruductPriceForCNY(RemoveAdsID)));
        TalkingDataControl.payment.Request(RemoveAdsName, ProductProperties.GetPruductPriceForCNY(RemoveAdsID).ToString(), 1);
    }

    public void BuyRemoveAds()
    {
        if(processing)
        {
            return;
        }

        processing = true;

        IABInterface.IABPurchase(RemoveAdsID);
        TalkingData();
    }
}
