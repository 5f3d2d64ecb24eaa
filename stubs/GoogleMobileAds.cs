// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that is not rebuilt:
// there is no ad network here. Loads always succeed, and what an ad does is printed.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"[ads] Mobile Ads SDK initialised, app id '{appId}'");
    }

    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class Ad
    {
        readonly string kind;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected Ad(string kind) => this.kind = kind;

        public void LoadAd(AdRequest request)
        {
            // LoadAd raises OnAdLoaded at once and never OnAdFailedToLoad, unlike the real SDK,
            // which loads over the network and can fail.
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine($"[ads] {kind} shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // OnAdClosed follows straight away, where the real SDK waits for the user to close the
            // ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() => Console.WriteLine($"[ads] {kind} hidden");
        public void Destroy() => Console.WriteLine($"[ads] {kind} destroyed");
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner") { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { }
    }

    public class RewardBasedVideoAd
    {
    }
}
