using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    #region Admob Refference
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;
    private int counter;
    #endregion

    #region Sacred Private Keys
    [Header("--------------------------------------------------------------------"), Header("Admob"), Space(1), Header("Android")]
    public string androidAdmobAppId;
    public string androidAdmobBanner;
    public string androidAdmobInterstitial;
    private string androidAdmobTestAppId;
    private string androidAdmobTestBanner;
    private string androidAdmobTestInterstitial;
    [Header("iOS")]
    public string iosAdmobAppId;
    public string iosAdmobBanner;
    public string iosAdmobInterstitial;
    //Test ids
    private string iosAdmobTestAppId;
    private string iosAdmobTestBanner;
    private string iosAdmobTestInterstitial;
    #endregion
    [Header("--------------------------------------------------------------------"), Space(5), Header("Unity3D"), Space(1), Header("Android")]
    public string androidUnityId;

    [Header("iOS")]
    public string iosUnityId;

    [Header("--------------------------------------------------------------------"), Space(5)]

    #region Api References
    private string appId;
    private string adUnitIdBanner;
    private string adUnitIdInterstitial;
    string deviceID;
    public Mode gameMode;
    public TestingDevice device;
    #endregion

    public enum Mode
    {
        Live,
        Test
    }
    public enum TestingDevice
    {
        galaxyE7,
        J7,
        galaxyTabA
    }

    bool isTestMode;

    void Awake()
    {
        instance = this;
        SetUpTestIds();
        SetTestDeviceID();
        if (gameMode == Mode.Test)
            isTestMode = true;
        else isTestMode = false;
    }

    void Start()
    {
        if (isTestMode)
            appId = androidAdmobTestAppId;
        else
            appId = androidAdmobAppId;

        // Initialize the Google Mobile Ads SDK.
#if UNITY_ANDROID
        MobileAds.Initialize(appId);
#elif UNITY_IPHONE
        appId = isTestMode ? iosAdmobTestAppId : iosAdmobAppId;
        MobileAds.Initialize(appId);
#endif

        RequestBanner();
        RequestInterstitial();
        RequestUnityAd();
    }
    void SetUpTestIds()
    {
        #region Test Ids
        androidAdmobTestAppId = "ca-app-pub-3940256099942544~3347511713";
        androidAdmobTestBanner = "ca-app-pub-3940256099942544/6300978111";
        androidAdmobTestInterstitial = "ca-app-pub-3940256099942544/1033173712";

        iosAdmobTestAppId = "ca-app-pub-3940256099942544~1458002511";
        iosAdmobTestBanner = "ca-app-pub-3940256099942544/2934735716";
        iosAdmobTestInterstitial = "ca-app-pub-3940256099942544/4411468910";
        #endregion
    }
    void SetTestDeviceID()
    {
        #region Admob where to Run
        if (device == TestingDevice.galaxyE7)
            deviceID = "FFF078E21CE52AB307C7D1C38DA8F376";
        else if (device == TestingDevice.J7)
            deviceID = "43316A758BB0EA30011C778DF78702BD";
        else if (device == TestingDevice.galaxyTabA)
            deviceID = "EBF7727485BF8A64A1F08C5F4C21C40C";
        else
            deviceID = "0123456789ABCDEF0123456789ABCDEF";
        #endregion
    }
    private AdRequest CreateAdRequest()
    {
        AdRequest request = new AdRequest.Builder()

            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice(deviceID)
            // Add keyword
            .AddKeyword("game")
            // Sex
            .SetGender(Gender.Male)
            // Person birthday
            .SetBirthday(new DateTime(1985, 1, 1))
            // Child
            .TagForChildDirectedTreatment(false)
            // Extras
            .AddExtra("color_bg", "9B30FF")
            .Build();

        return request;
    }
    public void RequestBanner()
    {
        #region Admob
        if (isTestMode)
            adUnitIdBanner = androidAdmobTestBanner;
        else
            adUnitIdBanner = androidAdmobBanner;
#if UNITY_IPHONE
        adUnitIdBanner = isTestMode ? iosAdmobTestBanner : iosAdmobBanner;
#endif

        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(CreateAdRequest());
        #endregion
    }
    public void RequestInterstitial()
    {
        #region admob
        if (isTestMode)
            adUnitIdInterstitial = androidAdmobTestInterstitial;
        else
            adUnitIdInterstitial = androidAdmobInterstitial;
#if UNITY_IPHONE
        adUnitIdInterstitial = isTestMode ? iosAdmobTestInterstitial : iosAdmobInterstitial;
#endif

        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitIdInterstitial);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(CreateAdRequest());
        #endregion
    }
    public void RequestUnityAd()
    {
#if UNITY_ANDROID
        Advertisement.Initialize(androidUnityId, false);

#elif UNITY_IPHONE
        Advertisement.Initialize(iosUnityId, false);
#endif


    }

    public void ShowInterstitial()  //Admob
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }
    public void ShowUnityAd()
    {
        Advertisement.Show();
    }
    public void ShowBanner()
    {
        bannerView.Show();
    }
    public void HideBanner()
    {
        bannerView.Hide();
    }
    public void DesroyBanner()
    {
        bannerView.Destroy();
    }
    public void ShowChartboost()
    {

    }
    public void ShowAd()
    {
        if (counter == 0)
        {
            counter = 1;
            ShowInterstitial();
        }
        else if (counter == 1)
        {
            counter = 2;
            ShowUnityAd();
        }
        else
        {
            counter = 0;
            ShowInterstitial();
        }
    }
    #region Admob HandleEvents
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
