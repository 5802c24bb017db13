// Stand-ins for the ad services (Unity Ads, the AdMob plugin, Google Mobile Ads): not rebuilt.
// Whether an ad is ready is a static flag that the host or a test sets; a shown ad prints and, on
// the next frame, calls back as a finished or closed ad would.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready;

        public static bool IsReady() => ready;

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("Ad shown");
            PlayerLoop.later.Add(() => options.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}

namespace admob
{
    public static class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public static bool ready;
        public Action<string, string> interstitialEventHandler;

        public static Admob Instance() => instance;

        public void initAdmob(string bannerID, string interstitialID) { }
        public void loadInterstitial() { }
        public bool isInterstitialReady() => ready;
        public void removeBanner(string name) { }

        public void showInterstitial()
        {
            Console.WriteLine("Interstitial shown");
            UnityEngine.PlayerLoop.later.Add(() => interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, ""));
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        public static bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() => loaded;
        public void Show() => Console.WriteLine("Level ad shown");
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Destroy() { }
    }
}
