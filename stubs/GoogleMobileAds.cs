// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob), an ad service that cannot be reached here: an ad
// with a unit id loads, one without fails with a message; a shown interstitial opens, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => UnityEngine.Debug.Log("Mobile ads initialized: " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public abstract class Ad
    {
        protected readonly string adUnitId;
        protected bool loaded;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public event EventHandler<EventArgs> OnAdOpening, OnAdClosed;

        // Nobody leaves the application here.
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            UnityEngine.Debug.Log("Interstitial ad shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }

        public void Show()
        {
            if (loaded)
                UnityEngine.Debug.Log("Banner shown: " + adUnitId);
        }

        public void Hide() => UnityEngine.Debug.Log("Banner hidden: " + adUnitId);
    }
}
