/*
 * Wraps two ad networks in one component that survives scene loads: AdMob supplies the bottom
 * banner and the interstitials, and AdColony supplies the rewarded video. Win and loss handlers
 * count level results and open an interstitial only on every third win or every fifth loss.
 * StopAds writes the stop-ads flag both to the static field and to the saved player data, and
 * every entry point checks that flag before showing anything. While an interstitial is loading,
 * game frames are paused and a cover panel is shown.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using AdColony;


public class AdsManager : MonoBehaviour
{
    private const int SHOW_AD_WIN = 3; //游戏过关的广告计数器
    private const int SHOW_AD_LOSE = 5; //游戏失败的广告计数器
    /// <summary>
    /// The counters are statics that run from 1 up to their limit. With SHOW_AD_WIN = 3, the first
    /// two wins raise the counter to 2 and then 3, and the third win shows the ad and resets it to
    /// 1.
    /// </summary>
    public static int adsCounter_Win = 1;
    public static int adsCounter_Lose = 1;
    const string Video_ZOON_ID = "YOUR_ADCOLONY_ZONE_ID"; //奖励视频广告
    const string APP_ID = "YOUR_ADCOLONY_APP_ID"; //Adcolony广告ID 
    /// <summary>
    /// Start loads this from the save file, and ShowInterstitial and ShowRewardedVedio read it.
    /// ShowADS_Win and ShowADS_Lose check the saved value instead.
    /// </summary>
    public static bool AdsStop;
    private bool configured = false;
    BannerView banner;



    private void Awake()
    {
        // Because the object is kept across scene loads, Start runs once, so the banner decision
        // is made only for the scene active at startup.
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start()
    {
        if (DataHelper.IsPlayerDataExist())
        {
            AdsStop = DataHelper.GetPlayerData().AdsStop;
        }
        if (!AdsStop)
        {
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                ShowBanner();
            }
        }
    }

    public static AdsManager GetInstance()
    {
        // Requires a GameObject named exactly AdsManager that carries this component.
        // GameObject.Find returns null otherwise, and the GetComponent call then throws.
        return GameObject.Find("AdsManager").GetComponent<AdsManager>();
    }


    public void ShowInterstitial()
    {
        if (!AdsStop)
        {
            // Frames stay paused until one of the callbacks below resumes them. Each call builds a
            // fresh interstitial, so handlers never pile up on a shared ad object.
            Managers.PauseFrames();
            if (UI_Buttons.Me != null)
            {
                UI_Buttons.Me.ShowPanel(UI_Buttons.Me.AdsPanel); //显示展示插屏广告时候的界面: 为了隐藏插屏广告加载界面 
            }
            var interstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
            interstitial.OnAdLoaded += (object sender, EventArgs args) =>
            {
                HideAdPanel();
                interstitial.Show();
                Managers.ResumeFrames();
            };

            // The closed, failed and leaving-app paths all hide the panel, release the native ad
            // and resume frames, so the game runs again however the ad ends.
            interstitial.OnAdClosed += (object sender, EventArgs args) =>
            {
                HideAdPanel();
                interstitial.Destroy();
                Managers.ResumeFrames();
            };
            interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                HideAdPanel();
                interstitial.Destroy();
                Managers.ResumeFrames();
            };
            interstitial.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                HideAdPanel();
                interstitial.Destroy();
                Managers.ResumeFrames();
            };
            AdRequest request;
            if (Debug.isDebugBuild)
            {
                request =
                new AdRequest.Builder().Build();
            }
            else
            {
                request = new AdRequest.Builder().Build();
            }


            interstitial.LoadAd(request);
        }
    }

    /// <summary>
    /// Hide the Advertise panel
    /// </summary>
    void HideAdPanel()
    {
        if (UI_Buttons.Me != null && UI_Buttons.PanelShown.name.Contains("ShowAd")) //If a Advertise panel is still active after showing an Advertisement : it will hide it
        {
            UI_Buttons.CloseActiveUIPanel();
        }
    }
    //广告------------------------------------------------------------

    /// <summary>
    /// 展示奖励菜单
    /// </summary>
    public void ShowRewardedVedio()
    {
        if (!AdsStop)
        {
            // setup delegates:
            AdOptions opts = null;
            // Handlers are subscribed and the SDK is configured only on the first call for this
            // instance. Repeating the subscription would attach the handlers again, and each ad
            // would then be shown more than once.
            if (!configured)
            {
                Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) =>
                {
                    Ads.ShowAd(ad_);
                };
                Ads.OnClosed += rewardBasedVideo_closed;
                ConfigureAds();
                configured = true;
            }
            // and RequestInterstitialAd!
            opts = new AdOptions();
            // The requested zone must be among the ids given to Ads.Configure. The
            // OnRequestInterstitial handler shows the ad once it is ready.
            opts.ShowPrePopup = true;
            opts.ShowPostPopup = true;
            Ads.RequestInterstitialAd(Video_ZOON_ID, opts);
        }
    }


    void ConfigureAds()
    {
        Debug.Log("**** Configure ADC SDK ****");
        var appOptions = new AppOptions();
        appOptions.AdOrientation = AdOrientationType.AdColonyOrientationLandscape;
        string[] ids = { Video_ZOON_ID };
        Ads.Configure(APP_ID, appOptions, ids);
    }

    /// <summary>
    /// 视频广告被关闭后运行的方法
    /// </summary>
    /// <param name="ad_"></param>
    void rewardBasedVideo_closed(AdColony.InterstitialAd ad_)
    {
    }

    public void ShowBanner()
    {
        // Each call makes a new BannerView and keeps only the latest one in the field, and that is
        // the one HideBanner destroys.
        banner = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// 隐藏旗帜广告
    /// </summary>
    public void HideBanner()
    {
        if (banner != null)
        {
            banner.Destroy();
        }
    }

    /// <summary>
    /// 清除所有广告
    /// </summary>
    public void StopAds()
    {
        AdsStop = true;
        HideBanner();
        // Assumes a save file exists, because GetPlayerData returns null otherwise. The flag is
        // written to disk so that Start restores it on later launches.
        var data = DataHelper.GetPlayerData();
        data.AdsStop = true;
        DataHelper.SavePlayerData(data);     
    }


    //广告方法------------------------------------------------

    /// <summary>
    /// 当游戏通关的时候展示广告
    /// </summary>
    public  void ShowADS_Win()
    {
        var data = DataHelper.GetPlayerData();
        if (!data.AdsStop)
        {
            MapEvents.lastTime = DateTime.Now;
            if (adsCounter_Win == SHOW_AD_WIN)
            {
                GetInstance().ShowInterstitial();
                adsCounter_Win = 1;
            }
            else
            {
                adsCounter_Win++;
            }
        }
    }

    /// <summary>
    /// 当游戏失败的时候展示广告
    /// </summary>
    public void ShowADS_Lose()
    {
        var data = DataHelper.GetPlayerData();
        if (!data.AdsStop)
        {
            // With SHOW_AD_LOSE = 5, the counter reaches 5 after four losses, and the fifth loss
            // shows the ad and resets the counter to 1.
            if (adsCounter_Lose == SHOW_AD_LOSE)
            {
                GetInstance().ShowInterstitial();
                adsCounter_Lose = 1;
            }
            else
            {
                adsCounter_Lose++;
            }
        }
    }


  


}
