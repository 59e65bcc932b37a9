// Stand-ins for the ad networks that AdsManager calls: Google Mobile Ads (AdMob), Unity Ads, Heyzap and Chartboost.
// No network is reached. Each logs what it shows; an ad is ready once the project has asked for one and is
// used up when shown. Nothing here sets the RemoveAds pref.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Engine.Log("[ad] AdMob started");
    }

    public enum AdSize { SmartBanner }
    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly AdPosition position;
        bool loaded, shown;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Show();
        }

        public void Show()
        {
            if (!loaded || shown) return;
            shown = true;
            Engine.Log("[ad] AdMob banner shown at " + position);
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Engine.Log("[ad] AdMob banner hidden at " + position);
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Log("[ad] AdMob interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Log("[ad] AdMob rewarded video shown");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = ready = true;
            Engine.Log("[ad] Unity Ads started");
        }

        public static bool IsReady() => ready;
        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!ready) return;
            ready = false;
            Engine.Log("[ad] Unity Ads video shown" + (placementId == null ? "" : " (" + placementId + ")"));
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) => Engine.Log("[ad] Heyzap started");
    }

    public static class HZVideoAd
    {
        static bool available;
        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;
        public static void Show()
        {
            if (!available) return;
            available = false;
            Engine.Log("[ad] Heyzap video shown");
        }
    }
}

// Stand-in for the Chartboost SDK's interstitial cache: it keeps which locations hold a cached ad and logs each caching.
namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static CBLocation Default => new CBLocation("Default");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static System.Collections.Generic.HashSet<string> cached = new System.Collections.Generic.HashSet<string>();
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location.ToString());
        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location.ToString());
            Engine.Log("[ad] Chartboost interstitial cached at " + location);
        }
    }
}
