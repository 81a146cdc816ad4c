// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): an ad loads when the network
// is reachable and fails to load when not; showing one sends the app to the background and back.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Ad
    {
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };

        protected static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        public bool IsLoaded() { return loaded && Online; }

        /// <summary>
        /// Loading finishes inside the LoadAd call here, and the event fires before LoadAd returns.
        /// The SDK loads asynchronously and raises its event later.
        /// </summary>
        protected void Load(string kind)
        {
            loaded = Online;
            Debug.Log("Ads: " + kind + (loaded ? " loaded" : " failed to load"));
            if (loaded) OnAdLoaded(this, EventArgs.Empty);
            else OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No network" });
        }

        protected void ShowAway(string kind, Action whileAway)
        {
            loaded = false;
            Debug.Log("Ads: " + kind + " shown");
            Engine.Pause(true);
            whileAway?.Invoke();
            Engine.Pause(false);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load("interstitial"); }

        public void Show()
        {
            if (IsLoaded()) ShowAway("interstitial", null);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { Load("banner"); }

        public void Show() { Debug.Log("Ads: banner shown"); }

        public void Hide() { Debug.Log("Ads: banner hidden"); }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdStarted = delegate { };
        public event EventHandler<EventArgs> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        public void LoadAd(AdRequest request, string adUnitId) { Load("rewarded video"); }

        /// <summary>
        /// Here the video opens, starts, rewards and closes within this one call. In the SDK, these
        /// events arrive later, as the user watches.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded()) return;
            ShowAway("rewarded video", () =>
            {
                OnAdOpening(this, EventArgs.Empty);
                OnAdStarted(this, EventArgs.Empty);
                OnAdRewarded(this, EventArgs.Empty);
                OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
