using UnityEngine;
using UnityEngine.Advertisements;
using System;

using GoogleMobileAds.Api;

public class AdNetworks : MonoBehaviour
{




    #region FIELDS

    public string IOSInterstitialId, IOSBannerId, IOSAppId;
    public string AndroidInterstitialId, AndroidBannerId, AndroidAppId;


    public string rewardVideoID;


    public int AdToShowAfterGameOver;             // show an ad every this many games over, set to 1 it will show all the time


    //this script is singleton
    public static AdNetworks instance
    {

        // Finds the scene's AdNetworks, or adds one to a new object whose IDs are not set from the
        // inspector.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AdNetworks)) as AdNetworks;

                if (_instance == null)
                {
                    _instance = new GameObject("AdNetworks").AddComponent<AdNetworks>();
                }
            }
            return AdNetworks._instance;
        }
    }

    static AdNetworks _instance = null;

    private static bool created;
    private int FullScreenAdCounter;

    // The iOS app, banner and interstitial IDs are used on iOS, the Android ones elsewhere.
    static bool OnIOS => Application.platform == RuntimePlatform.IPhonePlayer;



    // admob

    private InterstitialAd interstitial;
    private BannerView bannerView;

    #endregion

    void Awake()
    {

        // The flag is static, so the first AdNetworks to wake persists across scenes and every
        // later copy destroys itself.
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

    }//fin del  awake




    // Use this for initialization

    void Start()
    {

        string appId = OnIOS ? IOSAppId : AndroidAppId;



        // Initialized before the first interstitial request.
        MobileAds.Initialize(appId);
        RequestInterstitial();

        RequestBanner();

    }


    #region INTERSTITIAL



    /// <summary>
    /// show interstitial
    /// </summary>
    public void ShowInterstitial()
    {
        FullScreenAdCounter++;
        // The counter grows on every call, even with no ad loaded. With AdToShowAfterGameOver = 3,
        // an ad shows on the third call, or on the first later call once one has loaded; 0 or 1
        // shows on every call with a loaded ad.
        if (interstitial.IsLoaded() && FullScreenAdCounter >= AdToShowAfterGameOver)
        {
            // Reset only when an ad is actually shown.
            FullScreenAdCounter = 0;
            interstitial.Show();
        }
    }

    #endregion








    #region BANNER AD




    void RequestBanner()
    {


        string adId = OnIOS ? IOSBannerId : AndroidBannerId;

        bannerView = new BannerView(adId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += BannerHandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += BannerHandleOnAdFailedToLoad;
        RequestBannerAd();
    }


    void RequestBannerAd()
    {
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }


    void BannerHandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }



    void BannerHandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);


        // Retries after 5 seconds; Invoke finds the method by name, so renaming it breaks the
        // retry.
        Invoke("RequestBannerAd", 5);

    }



    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }


    #endregion



    #region GOOGLE ADS


    /// <summary>
    /// Request interstitial
    /// </summary>
    void RequestInterstitial()
    {

        string idToRequest = OnIOS ? IOSInterstitialId : AndroidInterstitialId;



        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(idToRequest);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;


        // Create an empty ad request.
        RequestInterstitialAd();


    }//fin del  request interstitial



    void RequestInterstitialAd()
    {
        AdRequest request = new AdRequest.Builder()
                                           .Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }



    #region interstitial callbacks

    void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }



    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);


        // Retries after 5 seconds; Invoke finds the method by name, so renaming it breaks the
        // retry.
        Invoke("RequestInterstitialAd", 5);

    }


    //player loses the focus of the app
    void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }




    void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
        // An interstitial is shown only once, so after each close it is destroyed and a new one is
        // built and loaded.
        interstitial.Destroy();
        RequestInterstitial();
    }


    void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #endregion


    #region REWARDED



    public void ShowRewardedAd(System.Action<ShowResult> callback)
    {


        // If the video is not ready, nothing is shown and the callback is never called.
        if (Advertisement.IsReady(rewardVideoID))
        {
            ShowOptions options = new ShowOptions
            {
                resultCallback = callback
            };
            Advertisement.Show(rewardVideoID, options);
        }

    }





    #endregion





}
