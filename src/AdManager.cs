/*
 * Manages interstitial, banner and rewarded-video ads as one persistent instance. Start subscribes
 * to the reward video events and starts loading all three ad kinds. A show request stores its
 * callbacks and sets flags. Showing the ad pauses the app, and when the app resumes,
 * OnApplicationPause(false) decides which stored callback runs. For reward videos, that choice
 * depends on whether the rewarded event fired in between. Interstitials are reloaded right after
 * showing and reward videos after closing, so another ad is ready, and banner visibility follows
 * scene names here and in SceneUtil.LoadScene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdManager : SingletonDontDestroy<AdManager>
{
    /// <summary>
    /// Read only in Start, so it must be set before Start runs; when true, the three unit ids are
    /// reassigned before any load request uses them.
    /// </summary>
    public bool isUsingTestIDs;

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Success callback stored by RequestRewardVideo and run from OnApplicationPause when the
    /// reward video finished with a reward.
    /// </summary>
    private Action _onWatchedAdCallback;
    /// <summary>
    /// Failure callback stored by RequestRewardVideo; OnApplicationPause runs it when no reward
    /// event arrived during the show.
    /// </summary>
    private Action _onWatchedAdFailedCallback;
    /// <summary>
    /// Reset to false just before each reward show and set true only by the rewarded event, so it
    /// reflects the latest show alone.
    /// </summary>
    private bool IsShowRewardVideoSuccessfully = false;

    private string idAdMobInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string idAdMobBanner = "YOUR_ADMOB_BANNER_ID";
    private string idAdModReward = "YOUR_ADMOB_REWARD_ID";

    private string testDeviceId = String.Empty;

    /// <summary>
    /// Interstitial completion callback, held until the app resumes after the interstitial and then
    /// run once.
    /// </summary>
    private Action _onDoneLoadInteAds;

    /// <summary>
    /// Set by the loaded event of the banner created in LoadBannerAdmod; nothing in this class sets
    /// it back to false.
    /// </summary>
    private bool _isBannerLoaded = false;
    /// <summary>
    /// Marks that the next resume follows an interstitial show, so the stored completion callback
    /// should run.
    /// </summary>
    private bool _isRequestInteAds = false;
    /// <summary>
    /// Marks that the next resume follows a reward show, so one of the two reward callbacks should
    /// run.
    /// </summary>
    private bool _isRequestRewardVideo = false;

    /// <summary>
    /// Set when a show is requested and cleared on every resume.
    /// </summary>
    private bool _isShoingAds = false; // is our app is in backgound or not (which is caused by we showing the ads)

    //just able to show stage ad after each game
    public bool isAbleToShowStageAd = true;

    #region ADMOB FUNCTIONs

    void Start()
    {
        if (isUsingTestIDs)
        {
            idAdMobInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
            idAdMobBanner = "YOUR_ADMOB_BANNER_ID";
            idAdModReward = "YOUR_ADMOB_REWARD_ID";
        }

        // Handlers are attached once, since Start runs only for the instance that survived the
        // singleton check in Awake.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // All three loads start here; the banner is also shown as soon as its request goes out.
        LoadFullAdmob();
        LoadBannerAdmod();
        LoadRewardAdmob();
    }

   public void LoadRewardAdmob()
    {
        // The same request shape, with the simulator and testDeviceId registered as test devices,
        // is built in each of the three loaders.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(testDeviceId)
            .Build();
        this.rewardBasedVideo.LoadAd(request, this.idAdModReward);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        Debug.Log("AdManager - HandleRewardBasedVideoRewarded event received");
        // This is the only place that marks the reward as earned; no callback runs here, because
        // OnApplicationPause acts on this flag later.
        IsShowRewardVideoSuccessfully = true;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Load again to watch
        LoadRewardAdmob();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: "
            + args.Message);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleBasedVideoLeftApplication event received");
    }

    public void LoadFullAdmob()
    {
        // A new InterstitialAd replaces the field on every load, so IsLoaded checks always refer
        // to the most recent request.
        interstitial = new InterstitialAd(idAdMobInterstitial);
        AdRequest request = new AdRequest.Builder()
                    .AddTestDevice("SIMULATOR")
                    .AddTestDevice(testDeviceId)
                    .Build();
        interstitial.LoadAd(request);
    }

    private void ShowFullAdmod()
    {
        interstitial.Show();
        // Loading starts right after Show, so the field already points at the next ad when
        // ShowAdfull is called again.
        LoadFullAdmob();
    }

    public void LoadBannerAdmod()
    {
        bannerView = new BannerView(idAdMobBanner, AdSize.Banner, AdPosition.Bottom);
        // This anonymous handler is the only thing that feeds IsBannerShow.
        bannerView.OnAdLoaded += delegate (System.Object sender, EventArgs args) { _isBannerLoaded = true; };

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(testDeviceId)
            .Build();

        bannerView.LoadAd(request);
        // Show is called right after the request, before the loaded event arrives.
        ShowBanner();
    }

    public bool IsBannerShow()
    {
        // Reports whether a banner has loaded, not whether it is visible; it stays true after
        // HideBanner.
        return _isBannerLoaded;
    }

    public float GetBannerHeight()
    {
        return 0;
    }

    public void ShowBanner()
    {
        // The null check covers calls made before Start has created a banner, such as from
        // OnApplicationPause or SceneUtil.LoadScene.
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    #endregion

    public void ShowRewardAd()
    {
        // Shows without checking load state; RequestRewardVideo performs that check before calling
        // here.
        rewardBasedVideo.Show();
    }

    /**
     * Showing ads after select stage
     */
    public void ShowAdFullAfterSelectStage(Action callback=null) {
        // Allows one interstitial per reset: the first call clears the flag and shows, and later
        // calls only run the callback until SceneUtil.LoadScene("HomeScene") re-arms it.
        if (isAbleToShowStageAd)
        {
            isAbleToShowStageAd = false;
            ShowAdfull(callback);
        }
        else {
            callback?.Invoke(); //Execute the callback if exists.
        }
    }

    public void ShowAdfull(Action callback=null)
    {
        // When offline or with no loaded interstitial, the callback runs at once, because no
        // ad-driven pause and resume will follow to run it.
        if (Application.internetReachability == NetworkReachability.NotReachable || interstitial.IsLoaded() == false)
        {
            callback?.Invoke();
            _onDoneLoadInteAds = null;
            return;
        }

        // Otherwise the callback is deferred to OnApplicationPause(false), which runs when the app
        // regains focus after the ad.
        _onDoneLoadInteAds = callback;
        _isRequestInteAds = true;

        _isShoingAds = true;

        ShowFullAdmod();
    }

    public void RequestRewardVideo(Action callback,Action failedAction)
    {
        Debug.Log("AdManager : on request reward videos");
        // Starts a fresh load when none is ready; if a failure callback was given, it runs
        // immediately and the method returns.
        if (!rewardBasedVideo.IsLoaded())
        {
            LoadRewardAdmob();
            if (failedAction != null)
            {
                failedAction();
                return;
            }
        }

        // Cleared before showing, so only a rewarded event during this show counts as success.
        IsShowRewardVideoSuccessfully = false;

        _isShoingAds = true;
        _isRequestRewardVideo = true;

        // A new request overwrites any callbacks still pending from an earlier one.
        _onWatchedAdCallback = callback;
        _onWatchedAdFailedCallback = failedAction;

        ShowRewardAd();
    }

    void OnApplicationPause(bool pause)
    {
        // pause is true when the app goes to the background, for example while a full-screen ad
        // covers it.
        if (pause)
        {
            HideBanner(); //when game pause - we hide the banner
        }
        else
        {
            //open with conditions
            switch (SceneManager.GetActiveScene().name)
            {
                // The banner comes back only in these two scenes, matching the list in
                // SceneUtil.LoadScene.
                case "HomeScene":
                case "GameScene":
                    ShowBanner();
                    break;
                default:
                    break;
            }

            _isShoingAds = false;

            // Example: the rewarded event fired, so the flag is true and the success callback
            // runs; if the user closed early, the flag stays false and the failure callback runs.
            // The request flag is cleared first, so a later ordinary resume does not repeat this.
            if (_isRequestRewardVideo)
            {
                Debug.Log("Admanager - On Application unpause - isSuccessfullyWatchedAds = " + IsShowRewardVideoSuccessfully);
                _isRequestRewardVideo = false;
                if (IsShowRewardVideoSuccessfully)
                {
                    if (_onWatchedAdCallback != null)
                        _onWatchedAdCallback();
                }
                else
                {
                    if (_onWatchedAdFailedCallback != null)
                        _onWatchedAdFailedCallback();
                }
            }

            // Clearing the request flag stops a later resume from rerunning the callback until
            // ShowAdfull stores a new one.
            if (_isRequestInteAds && _onDoneLoadInteAds != null)
            {
                _isRequestInteAds = false;
                _onDoneLoadInteAds();
            }
        }
    }
}
