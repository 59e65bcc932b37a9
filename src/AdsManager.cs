/*
 * Runs the game's ads from one object that survives scene loads. Awake keeps a single copy
 * reachable through Instance. Start sets up AdMob, optional banners and rewarded video, Unity Ads
 * and Heyzap, can cache Chartboost ads, and keeps reloading the AdMob interstitial on a timer. The
 * Show, pause and level-end methods pick whichever network reports a ready ad. Every public method
 * except HideBanner and UnityRewardedvideo first reads the RemoveAds pref, which defaults to 0, so
 * ads run unless that pref holds a nonzero value.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour {

    public string AdmobAppId;
    public string AdmobBannerId;
    public string AdmobInterstitialId;
    public string AdmobRewardedVideoId;
    public string UnityAdsId;
    public string HeyzapId;
    public string ChartboostAppId;
    public string ChartbosstSignatureId;

    /// <summary>
    /// Set in Awake to the surviving copy, so code outside this class can reach the manager without
    /// searching the scene.
    /// </summary>
    public static AdsManager Instance;

    public bool UseSmartBannerAtTop;
    public bool UseSmartBannerAtBottom;
    public bool UseAdmobRewardedVideo;
    public bool UseChartBoostAds;

    /// <summary>
    /// Holds at most one banner. It stays null unless a banner flag was set and ads were not
    /// removed, and HideBanner and ShowBanner depend on that.
    /// </summary>
    private GoogleMobileAds.Api.BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitialAd;
    private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideoAd;

    /// <summary>
    /// Unity Ads placement that UnityRewardedvideo passes to Show; the other Unity Ads calls here
    /// use the default placement.
    /// </summary>
    const string ZoneId = "rewardedVideo";

    void Awake()
    {
        // Only the first instance is kept, so a scene holding this that loads more than once still
        // leaves one manager running.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }


    void Start()
    {
        Time.timeScale = 1;
        // Initialize Admob Ads

        GoogleMobileAds.Api.MobileAds.Initialize(AdmobAppId);


        if (UseSmartBannerAtTop)
        {
            InitialzeAdmobSmartBannerAtTop();
        }

       

        // If both banner flags are set, the top banner is created first and this one then replaces
        // it in bannerView, so HideBanner and ShowBanner act only on the bottom banner.
        if (UseSmartBannerAtBottom)
        {
            InitialzeAdmobSmartBannerAtBottom();
        }

        

        // Instantiate Admob Rewarded Video 
        if (UseAdmobRewardedVideo)
        {
            InitializeAdmobRewardedVideo();
        }

        // Initialize ChartBoost Ads

        if (UseChartBoostAds)
        {
            // Invoked by its string name every second after a one-second delay, so renaming
            // LoadCharBoostAds quietly stops the caching. Each call caches only when no
            // interstitial is already held.
            InvokeRepeating("LoadCharBoostAds", 1f, 1f);
        }

        // Initialize Admob Interstitial

        InitializeAdmobInterstitial();
        // InitializeAdmobInterstitial has already requested a load, and this call and the
        // repeating one below request more. The first timed request comes one second after Start,
        // then one every 15 seconds.
        LoadAndRequestInterstitial();

        InvokeRepeating("LoadAndRequestInterstitial", 1.0f, 15.0f);
        // Initialize Unity Ads

        InitializeUnityAd();

        // Initialize Hezap Ad
        InitializeHeyzapAd();
    }

    public void LoadCharBoostAds()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }
    }

    public void InitialzeAdmobSmartBannerAtBottom()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            bannerView = new GoogleMobileAds.Api.BannerView(AdmobBannerId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            bannerView.LoadAd(request);

        }
    }

    public void InitialzeAdmobSmartBannerAtTop()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            bannerView = new GoogleMobileAds.Api.BannerView(AdmobBannerId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    public void InitializeAdmobInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            // The interstitial object is created once here and reused; every later load goes
            // through LoadAndRequestInterstitial on this same object.
            interstitialAd = new GoogleMobileAds.Api.InterstitialAd(AdmobInterstitialId);
            LoadAndRequestInterstitial();
        }
    }

    public void LoadAndRequestInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            GoogleMobileAds.Api.AdRequest interstitialRequest = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            interstitialAd.LoadAd(interstitialRequest);
        }
    }

    public void InitializeAdmobRewardedVideo()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            // The SDK supplies the rewarded video ad as a shared instance, so this stores a
            // reference to it instead of building a new ad.
            rewardBasedVideoAd = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
            GoogleMobileAds.Api.AdRequest Request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            rewardBasedVideoAd.LoadAd(Request, AdmobRewardedVideoId);
        }
    }

    public void InitializeUnityAd()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(UnityAdsId);
            }
        }
    }
    public void InitializeHeyzapAd()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            // Starts Heyzap with HeyzapId and 0 as the second argument, then fetches a video right
            // away so HZVideoAd.IsAvailable can turn true before the first Show.
            HeyzapAds.Start(HeyzapId, 0);
            HZVideoAd.Fetch();
        }
    }
    public void ShowAdmobInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            if (interstitialAd.IsLoaded())
            {
                interstitialAd.Show();
                // Requests the next interstitial right after showing, so a later call does not
                // have to wait for the 15-second timer.
                LoadAndRequestInterstitial();
            }
        }
    }

    public void ShowRewardedVideoAdmob()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            if (rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.Show();
            }
        }
    }

    public void ShowUnityAd()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }

    public void ShowHeyzapVideo()
    {
        if (PlayerPrefs.GetInt("RemoveAds",0) == 0)
        {
            if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();

            }
        }
    }


    /// <summary>
    /// For PauseAndExit
    /// </summary>

    public void PauseAndExitNoFnWithChartBosst()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            // Fallback order is Unity Ads, then a Heyzap video, then the AdMob interstitial, which
            // itself shows nothing when no interstitial is loaded.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
            }
            else
            {
                ShowAdmobInterstitial();
            }
        }
    }

    public void PauseAndExitNoButtonFnWithoutChartboost()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            // Same order and body as PauseAndExitNoFnWithChartBosst; neither method calls
            // Chartboost.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
            }
            else
            {
                ShowAdmobInterstitial();
            }
        }
    }
    /// <summary>
    /// For Level Complete and Failed Without ChartBoost
    /// </summary>

    public void LevelFailedAndClearAdsWithOutChartBoost()
    {
        // A stored AdsTime other than 0, 1 or 2 matches none of the branches below, so the call
        // shows nothing and the counter stays where it is.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {

            // Rotates ad-network priority over three calls using the AdsTime pref. Each call moves
            // the counter on before it shows, so an early return still advances the rotation.
            if (PlayerPrefs.GetInt("AdsTime",0) == 0)
            {
                // Step 0 tries Unity Ads, then Heyzap, then ShowAdmobInterstitial, which checks
                // that an interstitial is loaded.
                PlayerPrefs.SetInt("AdsTime", 1);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
                ShowAdmobInterstitial();
            }
            else if (PlayerPrefs.GetInt("AdsTime") == 1)
            {
                // Step 1 tries Unity Ads, then the AdMob interstitial, then Heyzap. Unlike step 0
                // it has no final fallback, so nothing shows when all three are unready.
                PlayerPrefs.SetInt("AdsTime", 2);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (interstitialAd.IsLoaded())
                {
                    interstitialAd.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
            }
            else if (PlayerPrefs.GetInt("AdsTime") == 2)
            {
                // Step 2 resets the counter to 0 and puts the AdMob interstitial first, then Unity
                // Ads, then Heyzap. Example from a fresh install: calls 1 and 2 try Unity Ads
                // first, call 3 tries the interstitial first, and call 4 starts over at step 0.
                PlayerPrefs.SetInt("AdsTime", 0);
                if (interstitialAd.IsLoaded())
                {
                    interstitialAd.Show();
                    return;
                }
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same body as LevelFailedAndClearAdsWithOutChartBoost and the same AdsTime pref, so calls to
    /// either method move one shared rotation forward. No Chartboost call is made here.
    /// </summary>
    public void LevelCompleteAndFailedAdWithChartBoost()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            if (PlayerPrefs.GetInt("AdsTime", 0) == 0)
            {
                PlayerPrefs.SetInt("AdsTime", 1);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
                ShowAdmobInterstitial();
            }
            else if (PlayerPrefs.GetInt("AdsTime") == 1)
            {
                PlayerPrefs.SetInt("AdsTime", 2);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (interstitialAd.IsLoaded())
                {
                    interstitialAd.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
            }
            else if (PlayerPrefs.GetInt("AdsTime") == 2)
            {
                PlayerPrefs.SetInt("AdsTime", 0);
                if (interstitialAd.IsLoaded())
                {
                    interstitialAd.Show();
                    return;
                }
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    return;
                }
                if (HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                    return;
                }
            }
        }
    }

    public void UnityRewardedvideo()
    {
        // The only show path that skips the RemoveAds check, so it still runs after ads are
        // removed; the outcome arrives later through HandleShowResult.
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            Advertisement.Show(ZoneId, options);

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                

                break;
            case ShowResult.Skipped:
                
                break;
            case ShowResult.Failed:
                
                break;
        }
    }

    
    /// <summary>
    /// With RemoveAds set, or with neither banner flag set, bannerView is never created, and there is
    /// no banner to hide or show.
    /// </summary>
    public void HideBanner()
    {
        // Unlike ShowBanner this does not check RemoveAds, so a banner created before ads were
        // removed can still be hidden.
        if (bannerView != null)
        {
            bannerView.Hide();
        }


    }

    public void ShowBanner()
    {
        // Both checks matter: RemoveAds set after the banner was created keeps it from coming
        // back, and the null check covers runs where no banner was made.
        if (PlayerPrefs.GetInt("RemoveAds") == 0 && bannerView != null)
        {
            bannerView.Show();

        }
    }
}
