/*
 * Loads and shows full-screen ads through the Google Mobile Ads rewarded-video and interstitial
 * objects, then routes the outcome to the screen that asked for it. A caller passes the purpose to
 * ShowAds, which stores it in adsType and shows a loaded rewarded video if there is one, otherwise
 * a loaded interstitial. With neither loaded it opens the no-ads popup, reports a failure to
 * analytics and starts a throttled reload. When a rewarded video closes, the isFullAdWatched flag
 * set by the reward event decides between AdSucessPlayed and CheckAdCancelledType, while every
 * interstitial close counts as success. The IZaprVideoAdListener methods ignore adsType and only
 * invoke the shared Events.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This component is used to play reward video ads
/// </summary>

public class meVideoAdController : MonoBehaviour,IZaprVideoAdListener
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start onward; a second component of
    /// this type would overwrite it.
    /// </summary>
    public static meVideoAdController instance=null;
    public bool TestAds;                                // for test ads 
    public bool disableAds;
    /// <summary>
    /// Last status handed to OnAdCallbackPopUp, or AdsFinished after EditorAdsClose.
    /// </summary>
    public AdsStatus adsStatus;

    /************************************IDS for ads**********************************/
     [Header("Android Ads ID")]
    private const string InterstitialAdsAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string RewardVideoAdsAndroid = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    /// <summary>
    /// Passed to MobileAds.Initialize in Start.
    /// </summary>
    private const string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~ZZZZZZZZZZ";
  
    /// <summary>
    /// Shared library singleton; its listeners are attached once in Start and stay attached for the
    /// component's life.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideoAd;
    /// <summary>
    /// Destroyed and replaced in HandleOnAdClosed, so its listeners must be attached again to each
    /// new object.
    /// </summary>
    public InterstitialAd interstitialAd;

    // Zapr code
    private ZaprDataSdkPlugin zaprDataPlugin;
    /// <summary>
    /// Purpose of the ad last requested through ShowAds; success, failure and cancel routing all
    /// read it, and AdSucessPlayed does not reset it.
    /// </summary>
    public AdsType adsType = AdsType.None;
    /// <summary>
    /// True for 1.5 seconds after ShowAds starts a reload, so repeated calls in that window send no
    /// new load requests.
    /// </summary>
    public bool AdFetching;

    public GameObject EditorAdPanel;        // For editor play purpose only
    /// <summary>
    /// Set by the rewarded event and read then cleared on close; it separates a watched video from
    /// a skipped one.
    /// </summary>
    bool isFullAdWatched = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        AdFetching = false;
        initiliseAds();
        // Listeners are attached and the SDK initialized before the first FetchAds, so events from
        // that first load reach the handlers.
        setAdsListeners();
        // Asks the SDK to pause the app while a full-screen ad is showing on iOS.
        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);
        FetchAds();
        zapprInit();
    }

    void initiliseAds()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        // Created here so setAdsListeners can attach to it before any load request.
        interstitialAd = new InterstitialAd(InterstitialAdsAndroid);
    }

    /// <summary>
    /// Requests both formats; it is also called after every rewarded close and after each routed
    /// success.
    /// </summary>
    public void FetchAds()
    {
        fetchInterstital();
        fetchRewardAds();
    }
  
    void zapprInit()
    {
        Debug.Log("Zapr : Init call reach here");
        // Added at runtime to this GameObject; its runtime permission prompt is turned off before
        // the service starts.
        zaprDataPlugin = gameObject.AddComponent<ZaprDataSdkPlugin>();
        zaprDataPlugin.enableRuntimePermissionRequest(false);
        zaprDataPlugin.startZaprService();
    }

    void setAdsListeners()
    {
        setInterstitalListener();
        setRewardVideoListener();
    }

    void fetchRewardAds()
    {
        // Only the rewarded request gets the test-device marker; interstitial requests are the
        // same either way.
        if (TestAds)
            rewardBasedVideoAd.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build(), RewardVideoAdsAndroid);
        else
            rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), RewardVideoAdsAndroid);
    }

    void fetchInterstital()
    {
        // In the normal flow initiliseAds and HandleOnAdClosed both leave an object here before
        // this runs.
        if (interstitialAd != null)
            interstitialAd.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Must run once for each InterstitialAd object; without the second call in HandleOnAdClosed,
    /// the replacement's close would go unhandled.
    /// </summary>
    void setInterstitalListener()
    {
        interstitialAd.OnAdLoaded += HandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitialAd.OnAdClosed += HandleOnAdClosed;
    }

    void setRewardVideoListener()
    {
        // Setting Listeners
        rewardBasedVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
    }

    #region :::::::::::::::Reward Video Event:::::::::::::::::::

    /// <summary>
    /// Load events only log; readiness is checked later through IsLoaded in IsAdAvailable and
    /// ShowAds.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        Debug.Log("Ads: Ads Loaded Event Fired");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("Ads: Ads Failed to load Event Fired");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        Debug.Log("Ads: Ads Skip Event Fired");
        // Starts loading the next ad before either outcome is handled.
        FetchAds();
        // If the reward event fired, the video was completely watched and player is rewarded
        if (isFullAdWatched)
        {
            isFullAdWatched =false;
            Debug.Log("ADS: Watched successfully");
            AdSucessPlayed();
        }
        // reward get skipped
        else
        {
            Debug.Log("ADS: Cancelled ");
            // A cancel only reports to analytics; no popup opens and the requesting screen gets no
            // callback.
            CheckAdCancelledType();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("Ads : Ads Reward Event Fired");
        // Only records the reward; the outcome is decided in the close handler.
        isFullAdWatched =true;
    }
    #endregion

    #region::::::::::::::Interstital Event::::::::::::::::::::

        public void HandleOnAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("Ads: Ads Loaded Event Fired");
        }

        public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("Ads: Ads Failed to load Event Fired..");
        }

         public void HandleOnAdClosed(object sender, EventArgs args)
        {
            Debug.Log("Ads : Ads Reward Event Fired");
            // The shown interstitial is destroyed and a fresh object wired up. That object is
            // loaded by the FetchAds in AdSucessPlayed, except when adsType is None: that method
            // then returns first, and the object stays unloaded until another FetchAds call or a
            // load request from IsAdAvailable or ShowAds.
            interstitialAd.Destroy();
            interstitialAd = new InterstitialAd(InterstitialAdsAndroid);
            setInterstitalListener();
            AdSucessPlayed();
        }

    #endregion
    #region ZaprAds
    /// <summary>
    /// Of these listener callbacks, ready, finished, closed and error each invoke the matching
    /// Events entry and never touch adsType or AdSucessPlayed; the rest do nothing.
    /// </summary>
    public void onResponseReceived(String vastXML)
    {

    }

    public void onVideoAdReady(String vastXML)
    {

        Debug.Log("Ads: Zappr Ads Loaded Event Fired");
        Events.adLoaded.Invoke();

    }

    public void onVideoAdStarted()
    {

    }
	
	public void onVideoAdClicked()
    {

    }
	
    public void onVideoAdFinished()
    {

        Debug.Log("Ads : Zappr Ads Reward Event Fired");
        Events.adCompleted.Invoke();
    
    }

    public void onVideoPlayerClosed()
    {
        Debug.Log("Ads: Zappr Ads Skip Event Fired");
        Events.adCancled.Invoke();
    }

    public void onVideoAdError(String error)
    {
        Debug.Log("Ads: Zappr Ads Failed to load Event Fired");
        Events.adFailed.Invoke();
    }

    #endregion

    /// <summary>
    /// Check Ads Conditon
    /// </summary>
  
    //Check Ads Availability 
    public bool IsAdAvailable()
    {
        // Returns true when online and either format is loaded. When online with nothing loaded,
        // it requests both formats and returns false, so a later call may succeed. This path has
        // no AdFetching throttle and no test-device marker.
        if(checkInternetAvailability())
        {
            if (rewardBasedVideoAd.IsLoaded())
            {
                return true;
            }
            else if (interstitialAd.IsLoaded())
            {
                return true;
            }
            else
            {
                rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), RewardVideoAdsAndroid);
                interstitialAd.LoadAd(new AdRequest.Builder().Build());
                return false;
            }
        }
        else
            return false;       
    }
    //Show Ads
    public void ShowAds(AdsType rewardType)
    {
        // Stored before any check, so the failure report and any later close callback know which
        // screen asked.
        adsType = rewardType;
        if(checkInternetAvailability())
        {
            // Rewarded video is preferred, with the interstitial as the fallback.
            if (rewardBasedVideoAd.IsLoaded())
            {
                ShowRewardVideoAds();
            }
            else if (interstitialAd.IsLoaded())
            {
                ShowRewardInterstitialAds();
            }
            else
            {
                Debug.Log("Ads: Ads Failed to Load");
                adsStatus = AdsStatus.AdsNotAvailable;
                // The popup and the failure analytics run on every such call, even while a reload
                // is pending.
                OnAdCallbackPopUp(adsStatus);
                // Example: a call at 0 s with nothing loaded starts a reload; a call at 1 s only
                // shows the popup; a call at 2 s, after the coroutine has cleared the flag,
                // reloads again.
                if (!AdFetching)
                {
                    fetchRewardAds();
                    fetchInterstital();
                    StartCoroutine(FetchEnableAfterFewSec(1.5f));
                    AdFetching = true;
                }
            }
        }
        else
        {
            // When offline, only the connection popup opens, with no analytics event and no
            // reload.
            adsStatus = AdsStatus.InternetNotAvliable;
            OnAdCallbackPopUp(adsStatus);
        }
    }

    IEnumerator FetchEnableAfterFewSec(float secs)
    {
        yield return new WaitForSeconds(secs);
        AdFetching = false;
    }

    /// <summary>
    /// Play the commerical
    /// </summary>
    public void ShowRewardVideoAds()
    {
        Debug.Log("Ads: Show Ads here.");
        // Shows without checking IsLoaded; ShowAds does that check first and also sets adsType,
        // which direct callers leave at its previous value.
        rewardBasedVideoAd.Show();
    }

    public void ShowRewardInterstitialAds()
    {
        Debug.Log("Ads: Show Ads here.");
        interstitialAd.Show();
    }


    private void OnAdCallbackPopUp(AdsStatus status)
    {
        // Only the internet and not-available statuses open UI; the others only log.
        if (status == AdsStatus.AdsCancled)
        {
            Debug.Log("Ads: Ad Cancled");
        }
        else if (status == AdsStatus.InternetNotAvliable)
        {
            Debug.Log("Ads: Internet Not Avliable");
            UIRoot.root.UIConnection.manualShow();
        }
        else if (status == AdsStatus.AdsNotAvailable)
        {
            Debug.Log("Ads: Ad Not Available");
             // Analytics is sent before the no-ads popup is shown.
             CheckADsType();
            UIRoot.root.UIAds.manualShow();
            Debug.Log("Ads: AfterNoAds");
        }
        else if (status == AdsStatus.AdsFinished)
        {
            Debug.Log("Ads: Ad Completed");
        }
        else if (status == AdsStatus.AdsSkiped)
        {
            Debug.Log("Ads: Ad Skiped");
        }
        else
        {
            Debug.Log("Ads: None");
        }

    }

    private void CheckADsType()
    {
        // Reports a failed ad with a screen label and booster name chosen from adsType. level is
        // the 0-based currentXpIndex plus one, e.g. index 4 sends 5. For None or any other type
        // nothing is sent.
        Debug.Log("Ads type in adFailedToLoad " + adsType.ToString());


        int level = meGameController.getInstance.currentXpIndex + 1;
        int cuisine = meGameController.playerData.lastlevelplayed;

        if (adsType == AdsType.DecoreUpgradeAds)
        {
            Debug.Log("Ads: Decore Upgrade Ads Failed to load");

            string boostername = "Decor_Time_Reduces_By_50%";

            meAnalyticsManager.instance.Set_Video_Ad_Failed_Event(level,"Decore_Screen", cuisine, meGameController.playerData.lastCuisineplayed,boostername);
        }
        else if (adsType == AdsType.IAPCoinAds)
        {
            Debug.Log("Ads: IAPCoinAds Ads Failed to load");
            string boostername = "IAP_Free_Coins";
            meAnalyticsManager.instance.Set_Video_Ad_Failed_Event(level,"Shop_screen", cuisine,meGameController.playerData.lastCuisineplayed, boostername);
        }
        else if (adsType == AdsType.IAPGemAds)
        {
            Debug.Log("Ads: IAPGemAds Ads Failed to load");
            string boostername = "IAP_Free_Gems";
            meAnalyticsManager.instance.Set_Video_Ad_Failed_Event(level,"Shop_screen",cuisine,meGameController.playerData.lastCuisineplayed, boostername);
        }
        else if (adsType == AdsType.LevelEndAds)
        {
            Debug.Log("Ads: LevelEndAds Ads Failed to load");

            string boostername = "30%Extra";
            meAnalyticsManager.instance.Set_Video_Ad_Failed_Event(level,"Result_Screen",cuisine,meGameController.playerData.lastCuisineplayed, boostername);
        }
        else if (adsType == AdsType.LevelPreloadAds)
        {
            Debug.Log("Ads: LevelPreloadAds Ads Failed to load");
            string boostername = string.Empty;
            // A selected booster outside these three cases leaves the name empty, and the event is
            // still sent.
            switch (UIRoot.root.preLevelSelect.selectedBooster)
            {
                case (int)BoosterType.dancer:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Hypno_Tip";
                        break;
                    }
                case (int)BoosterType.Give_A_Way:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Take_Away";
                        break;
                    }
                case (int)BoosterType.Assist_priya:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Assist_Priya";
                        break;
                    }
            }

            meAnalyticsManager.instance.Set_Video_Ad_Failed_Event(level, "Prelevel_Screen",cuisine, meGameController.playerData.lastCuisineplayed,boostername);
        }
        else
        {
            Debug.Log("Ads : No ads served");
        }
    }

    private void CheckAdCancelledType()
    {
        // Mirrors CheckADsType but calls Set_Video_Ad_Canceled_Event; it runs only when a rewarded
        // video closes without the reward event.
        Debug.Log("Ads type in adCancelled " + adsType.ToString());

        int level = meGameController.getInstance.currentXpIndex + 1;
        int cuisine = meGameController.playerData.lastlevelplayed;

        if (adsType == AdsType.DecoreUpgradeAds)
        {
            Debug.Log("Ads: Decore Upgrade Ads Closed");

            string boostername = "Decor_Time_Reduces_By_50%";

            meAnalyticsManager.instance.Set_Video_Ad_Canceled_Event(level, "Decor_Screen", cuisine, meGameController.playerData.lastCuisineplayed,boostername);
        }
        else if (adsType == AdsType.IAPCoinAds)
        {
            Debug.Log("Ads: IAPCoinAds Ads Closed");

            string boostername = "IAP_Free_Coins";
            meAnalyticsManager.instance.Set_Video_Ad_Canceled_Event(level, "Shop_Screen",cuisine,meGameController.playerData.lastCuisineplayed, boostername);
        }
        else if (adsType == AdsType.IAPGemAds)
        {
            Debug.Log("Ads: IAPGemAds Ads Closed");

            string boostername = "IAP_Free_Gems";
            meAnalyticsManager.instance.Set_Video_Ad_Canceled_Event(level, "Shop_Screen",cuisine, meGameController.playerData.lastCuisineplayed,boostername);
        }
        else if (adsType == AdsType.LevelEndAds)
        {
            Debug.Log("Ads: LevelEndAds Ads Closed");

            string boostername = "30%Extra";

            meAnalyticsManager.instance.Set_Video_Ad_Canceled_Event(level, "Result_Screen", cuisine, meGameController.playerData.lastCuisineplayed,boostername);
        }
        else if (adsType == AdsType.LevelPreloadAds)
        {
            Debug.Log("Ads: LevelPreloadAds Ads Closed");
            string boostername = string.Empty;
            // As in CheckADsType, an unmatched booster sends an empty name.
            switch (UIRoot.root.preLevelSelect.selectedBooster)
            {
                case (int)BoosterType.dancer:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Hypno_Tip";
                        break;
                    }
                case (int)BoosterType.Give_A_Way:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Take_Away";
                        break;
                    }
                case (int)BoosterType.Assist_priya:
                    {
                        boostername = "Booster_" + UIRoot.root.preLevelSelect.ToString() + "_Assist_Priya";
                        break;
                    }
            }

            meAnalyticsManager.instance.Set_Video_Ad_Canceled_Event(level, "Pre_Level_Screen", cuisine, meGameController.playerData.lastCuisineplayed, boostername);
        }
        else
        {
            Debug.Log("Ads : No ads Closed");
        }
    }

    /// <summary>
    /// Ads success callback
    /// </summary>
    private void AdSucessPlayed()
    {

        // Runs after a watched rewarded video, any interstitial close, or EditorAdsClose. It hands
        // the reward to the screen named by adsType, then reloads both formats. Coin and gem ads
        // share one IAP callback. For None it returns before FetchAds, so nothing reloads.
        Debug.Log("Ads type in adSuccessPlayed " + adsType.ToString());
        if (adsType == AdsType.DecoreUpgradeAds)
        {
            Debug.Log("Ads: Decore Upgrade Ads Served");
            UIRoot.root.uiDecore.watchVideoCallBack();
        }
        else if (adsType == AdsType.IAPCoinAds)
        {
            Debug.Log("Ads: IAPCoinAds Ads Served");
            meIAPData.iapDaTa.adcompleteCallback();
        }
        else if (adsType == AdsType.IAPGemAds)
        {
            Debug.Log("Ads: IAPGemAds Ads Served");
            meIAPData.iapDaTa.adcompleteCallback();
        }
        else if (adsType == AdsType.LevelEndAds)
        {
            Debug.Log("Ads: LevelEndAds Ads Served");
            UIRoot.root.result.adCompleteCallback();
        }
        else if (adsType == AdsType.LevelPreloadAds)
        {
            Debug.Log("Ads: LevelPreloadAds Ads Served");
            UIRoot.root.preLevelSelect.watchVideo_Booster_CallBack();
        }
        else
        {
            Debug.Log("Ads : No ads served");
            return;
        }
        FetchAds();
    }


    /// <summary>
    /// If game is build and executed on pc or mac
    /// </summary>
    private void EditorAdsShow()
    {
        EditorAdPanel.gameObject.SetActive(true);
    }

    public void EditorAdsClose()
    {
        // Closing the editor panel counts as a fully watched ad: the status becomes AdsFinished
        // and the requesting screen gets its reward.
        EditorAdPanel.gameObject.SetActive(false);
        adsStatus = AdsStatus.AdsFinished;
        AdSucessPlayed();
    }

    public  bool checkInternetAvailability()
    {
        // Checks only the network route type Unity reports, not whether a request would succeed;
        // NotReachable gives false.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        else { return false; }
    }
}
