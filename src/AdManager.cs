/*
 * Initializes a set of ad and offer-wall SDKs in Start, then routes rewarded videos,
 * interstitials, the bottom banner and offer-wall payouts through them. Other components set
 * rewardforSpin or rewardForBoost and then ask ShowVideo to play. The completion callback of
 * whichever network played applies that pending reward to the save held by General, updates
 * UIManager, ToastManager and Spin_Src, and clears the flag. ShowVideo rotates across four video
 * networks, one slot per call. Interstitials are loaded on demand and shown as soon as the load
 * finishes. Offer-wall callbacks report clicks and completed offers to AppMetrica and show a
 * congratulation alert with the amount credited.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    private BannerView banner;
    private AdRequest requestBanner;
    private string adMobBannerId;

    private string adMobInterstitalId;
    private InterstitialAd interstitalAd;
    private AdRequest interstitalRequest;

    private string adMobAppId;

    private string adMobVideoId;
    private RewardBasedVideoAd adMobVideo;
    private AdRequest adMobVideoRequest;
    bool showInterstitial = false;

    public bool needShowBanner;
    public bool rewardforSpin;
    /// <summary>
    /// Set by the AdMob reward callback and consumed in Update, so the AdMob reward is applied from
    /// the frame loop instead of inside the callback.
    /// </summary>
    bool googleVideoEnd;
    public bool rewardForBoost;

    //Sonic
    string sonicAppID;


    //Vungle
    string appIdVungle;
    string[] playsmentVungle;

    //Colony

    private AdColony.InterstitialAd colonyAd;
    string[] zoneIdColony;

    /// <summary>
    /// Slot of the video network ShowVideo tries next: 0 AdMob, 1 Vungle, 2 AdColony, 3 Fyber. It
    /// goes back to 0 once it passes 3.
    /// </summary>
    int videoPriority;

    //Fyber
    FyberPlugin.RewardedVideoRequester fyberVideorequester;
    FyberPlugin.OfferWallRequester fyberOfferWallRequester;
    FyberPlugin.Ad fyberOfAd;
    /// <summary>
    /// Latest Fyber ad reported ready for each format, or null when none is ready. The availability
    /// callbacks set and clear these, and ShowFyberOfferwall also clears the offer-wall one after
    /// starting it.
    /// </summary>
    FyberPlugin.Ad fyberVideoAd;
    FyberPlugin.VirtualCurrencyRequester fyberVCR;
    // Use this for initialization
    void Start()
    {
        AppMetrica.Instance.OnActivation += delegate (YandexAppMetricaConfig config) { Debug.Log("metrica activated"); };
        AppMetrica.Instance.ActivateWithAPIKey("YOUR_APPMETRICA_API_KEY");
        //Admob
        adMobAppId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(adMobAppId);
        adMobBannerId = "YOUR_ADMOB_BANNER_ID";
        
        requestBanner = new AdRequest.Builder().Build();
        // The banner and its request are built once here and reused by every SHowBanner call.
        banner = new BannerView(adMobBannerId, AdSize.Banner, AdPosition.Bottom);

        // On the very first launch the banner is held back. Later launches request it right away.
        if (!GetComponent<General>().save.firstStart)
        {
            SHowBanner();
        }
        
        adMobInterstitalId = "YOUR_ADMOB_INTERSTITIAL_ID";
        interstitalAd = new InterstitialAd(adMobInterstitalId);
        interstitalRequest = new AdRequest.Builder().Build();
        // The interstitial is shown from its loaded callback, so ShowInterstitalAd only needs to
        // start a load.
        interstitalAd.OnAdLoaded += HandleOnAdLoaded;
        interstitalAd.OnAdFailedToLoad += InterstitalAd_OnAdFailedToLoad;
        adMobVideoId = "YOUR_ADMOB_REWARDED_ID";
        adMobVideo = RewardBasedVideoAd.Instance;
        adMobVideoRequest = new AdRequest.Builder().Build();
        // Preloads the first AdMob rewarded video. HandleRewardBasedVideoClosed loads the next one
        // after each close, so ShowVideo usually finds one ready in slot 0.
        adMobVideo.LoadAd(adMobVideoRequest, adMobVideoId);
        adMobVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        adMobVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        //Sonic
        sonicAppID = "YOUR_IRONSOURCE_APP_KEY";
        IronSourceConfig.Instance.setClientSideCallbacks(false);
        IronSource.Agent.init(sonicAppID, IronSourceAdUnits.OFFERWALL);
        IronSource.Agent.validateIntegration();




        //Vungle
        appIdVungle = "YOUR_VUNGLE_APP_ID";
        playsmentVungle = new string[] { "YOUR_VUNGLE_PLACEMENT_ID" };
        Vungle.init(appIdVungle, playsmentVungle);
        // Preloads the single Vungle placement. ShowVideo checks only index 0 of this array.
        Vungle.loadAd(playsmentVungle[0]);

        //Colony

        AdColony.AppOptions app_options = new AdColony.AppOptions
        {
            AdOrientation = AdColony.AdOrientationType
            .AdColonyOrientationPortrait,
            UserId =
            SystemInfo.deviceUniqueIdentifier
        };
        zoneIdColony = new string[] { "YOUR_ADCOLONY_ZONE_ID" };
        AdColony.Ads.Configure("YOUR_ADCOLONY_APP_ID", app_options, zoneIdColony);
        // The AdColony fill arrives later through ColonyAdRequestInterstital, which stores it in
        // colonyAd. That stored ad is what makes slot 2 of ShowVideo usable.
        AdColony.Ads.RequestInterstitialAd(zoneIdColony[0], null);
        AdColony.Ads.OnRequestInterstitial += ColonyAdRequestInterstital;
        AdColony.Ads.OnClosed += ColonyEndVideo;
        AdColony.Ads.OnOpened += ColonyOpen;


        //Fyber
        FyberPlugin.Fyber.With("YOUR_FYBER_APP_ID").WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN").Start();
        fyberVCR = FyberPlugin.VirtualCurrencyRequester.Create();
        fyberOfferWallRequester = FyberPlugin.OfferWallRequester.Create();
        fyberVideorequester = FyberPlugin.RewardedVideoRequester.Create();
        fyberOfferWallRequester.Request();
        // Responses to these Fyber requests come back through the AdAvailable and AdNotAvailable
        // handlers subscribed below.
        fyberVideorequester.Request();

        FyberPlugin.FyberCallback.AdAvailable += OnFyberAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable += OnFyberAdNotAvailable;
        FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
        FyberPlugin.FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
        
        OTOfferWallSettings.Instance.configInit("YOUR_OFFERTORO_APP_ID", "YOUR_OFFERTORO_SECRET_KEY", SystemInfo.deviceUniqueIdentifier);

        

        DelegateController.Instance.Create();
        DelegateController.Instance.CreditedOWAction += ToroCredit;
        DelegateController.Instance.CloseOWAction += ToroClose;

        //MyOffers
        MyOffersSDK.setDebug(false);
        MyOffersSDK.init("YOUR_MYOFFERS_APP_ID", SystemInfo.deviceUniqueIdentifier);
        MyOffersSDK.OnRewards += MyOffersSDK_OnRewards;


        StartApp.StartAppWrapper.init();
        // StartApp is preloaded here so InterstitalAd_OnAdFailedToLoad has an ad ready to show as
        // a fallback.
        StartApp.StartAppWrapper.loadAd();
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start, so these IronSource and Vungle handlers are attached
        // before the SDKs are initialized.
        IronSourceEvents.onOfferwallClosedEvent += OfferWallClosed;
        IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        Vungle.onAdFinishedEvent += Vungle_onAdFinishedEvent;
    }

    private void OnDisable()
    {
        IronSourceEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
        IronSourceEvents.onOfferwallClosedEvent -= OfferWallClosed;
        FyberPlugin.FyberCallback.AdAvailable -= OnFyberAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable -= OnFyberAdNotAvailable;
        DelegateController.Instance.CreditedOWAction -= ToroCredit;
        DelegateController.Instance.CloseOWAction -= ToroClose;
    }
    // Update is called once per frame
    void Update()
    {
        // Runs on the frame after HandleRewardBasedVideoRewarded sets googleVideoEnd. Each
        // pending-reward branch clears googleVideoEnd itself.
        if (googleVideoEnd == true)
        {
            if (rewardforSpin)
            {
                Debug.Log("WIN PRIZE = " + GetComponent<Spin_Src>().WinPrize.ToString());
                // A spin reward takes twice the spin prize off the remaining clicks. For example,
                // a WinPrize of 300 lowers clickNeed by 600. The prize is then zeroed so it cannot
                // be granted twice.
                GetComponent<General>().save.clickNeed -= GetComponent<Spin_Src>().WinPrize * 2;
                GetComponent<Spin_Src>().WinPrize = 0;
                rewardforSpin = false;
                googleVideoEnd = false;
                // The HP display is refreshed because clickNeed has just changed.
                GetComponent<UIManager>().SetHP((int)GetComponent<General>().save.clickNeed);
            }
            if (rewardForBoost)
            {
                GetComponent<UIManager>().StartBoost();
                GetComponent<ToastManager>().ShowStartBoost();
                googleVideoEnd = false;
                rewardForBoost = false;
            }
        }
    }

    public void SHowBanner()
    {

        // In the Google Mobile Ads API, loading a BannerView is what makes it appear, here at the
        // bottom of the screen.
        banner.LoadAd(requestBanner);
    }

    public void ShowInterstitalAd()
    {
        needShowBanner = true;
        // needShowBanner stays true until HandleOnAdLoaded runs. A failed load leaves it true.
        interstitalAd.LoadAd(interstitalRequest);
    }

    private void InterstitalAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // When AdMob has no interstitial, StartApp shows its preloaded ad and immediately loads
        // the next one.
        StartApp.StartAppWrapper.showAd();
        StartApp.StartAppWrapper.loadAd();
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        interstitalAd.Show();
        needShowBanner = false;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("***REWARD***");
        googleVideoEnd = true;
    }
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Loads a fresh AdMob video after each close, because a shown rewarded ad cannot be played
        // again.
        adMobVideo.LoadAd(adMobVideoRequest, adMobVideoId);
    }

    public bool ShowVideo()
    {
        Debug.Log("**SHOW VIDEO**");
        // Each call tries only the network in the current slot and advances the slot whether or
        // not anything played. For example, with videoPriority 1 and no Vungle ad ready, the call
        // returns false and moves to slot 2. ClickFunc then keeps needShowVideo set, so the next
        // click tries AdColony.
        if (videoPriority > 3)
        {
            videoPriority = 0;
        }
        if (videoPriority == 0 && adMobVideo.IsLoaded())
        {
            adMobVideo.Show();
            videoPriority++;
            return true;
        }

        
        if (videoPriority == 1 && Vungle.isAdvertAvailable(playsmentVungle[0]))
        {
            Vungle.playAd(playsmentVungle[0]);
            videoPriority++;
            return true;
        }

        // colonyAd is non-null only between an AdColony fill and that ad opening, because
        // ColonyOpen clears it.
        if (videoPriority == 2 && colonyAd != null)
        {
            AdColony.Ads.ShowAd(colonyAd);
            videoPriority++;
            return true;
        }

        if ((videoPriority == 3 && fyberVideoAd != null))
        {
            fyberVideoAd.Start();
            videoPriority++;
            return true;
        }        

        // Reached when the current slot's network has nothing ready. The slot still advances, so
        // the next call tries the next network.
        videoPriority++;
        return false;
    }

    void OnApplicationPause(bool isPaused)
    {
        // Forwards the pause state to IronSource, as its SDK requires.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    //SONIC LISTENERS

    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        Debug.Log("CREDITS");

        // int.Parse throws if the credits entry is not an integer string. Zero credits produce no
        // alert and no report.
        int _credits = int.Parse(dict["credits"].ToString());
        if (_credits > 0)
        {
            GetComponent<UIManager>().ShowCongrAlert(_credits.ToString());
            AppMetrica.Instance.ReportEvent("supersonic_offers_completed");
        }
        Debug.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + "totalCredits = " + dict["totalCredits"]);
    }

    void OfferWallClosed()
    {
       
        Debug.Log("Sonic close");
        // Asks IronSource for the current offer-wall credits once the wall closes.
        IronSource.Agent.getOfferwallCredits();
    }

    public void ShowSonicOff()
    {
        // The click is reported and the wall opened only when UIManager says a connection is
        // available.
        if (GetComponent<UIManager>().CheckInternetConnection())
        {
            AppMetrica.Instance.ReportEvent("supersonic_offers_clicked");
            IronSource.Agent.showOfferwall();
            
        }
    }

    //COLONY

    public void ColonyAdRequestInterstital(AdColony.InterstitialAd ad)
    {
        Debug.Log("Colony Request");
        // Keeps the filled AdColony ad so ShowVideo can play it from slot 2.
        colonyAd = ad;
    }

    public void ColonyEndVideo(AdColony.InterstitialAd ad)
    {
        Debug.Log("End Video");
        // Runs when AdColony reports the ad closed and grants the same boost and spin rewards as
        // Update.
        if (rewardForBoost)
        {
            GetComponent<UIManager>().StartBoost();
            GetComponent<ToastManager>().ShowStartBoost();
            rewardForBoost = false;
        }
        if (rewardforSpin)
        {
            Debug.Log("WIN PRIZE = " + GetComponent<Spin_Src>().WinPrize.ToString());
            GetComponent<General>().save.clickNeed -= GetComponent<Spin_Src>().WinPrize * 2;
            GetComponent<Spin_Src>().WinPrize = 0;
            rewardforSpin = false;
        }
    }

    public void ColonyOnRewardedGrant(string zoneId, bool success, string name, int amount)
    {
        if (success)
        {
            GetComponent<General>().save.clickNeed -= GetComponent<Spin_Src>().WinPrize * 2;
            GetComponent<Spin_Src>().WinPrize = 0;
        }
    }

    public void ColonyOpen(AdColony.InterstitialAd ad)
    {
        colonyAd = null;
        // The opened ad is dropped and a replacement requested at once, so slot 2 becomes usable
        // again only after a new fill arrives.
        AdColony.Ads.RequestInterstitialAd(zoneIdColony[0], null);

    }

    //FYBER

    void OnFyberAdAvailable(FyberPlugin.Ad ad)
    {
        // One callback serves both formats, so the ad is filed by its AdFormat. Other formats are
        // ignored.
        if (ad.AdFormat == FyberPlugin.AdFormat.OFFER_WALL)
        {
            fyberOfAd = ad;
        }
        if (ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
            fyberVideoAd = ad;
        }
    }

    void OnFyberAdNotAvailable(FyberPlugin.AdFormat format)
    {
        if (format == FyberPlugin.AdFormat.OFFER_WALL)
        {
            fyberOfAd = null;
        }
        if (format == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
            fyberVideoAd = null;
        }
    }

    public void ShowFyberOfferwall()
    {
        AppMetrica.Instance.ReportEvent("fyber_offers_clicked");
        if (GetComponent<UIManager>().CheckInternetConnection())
        {
            if (fyberOfAd != null)
            {
                Debug.Log("**offerwall fyber***");
                // Each offer-wall ad is used once: the reference is cleared, a new offer wall is
                // requested, and a currency check is started.
                fyberOfAd.Start();
                fyberOfAd = null;
                fyberOfferWallRequester.Request();
                fyberVCR.Request();
                
            }
            else
            {
                // Shown when online but no Fyber offer wall is ready.
                GetComponent<ToastManager>().ShowSorry();
            }
        }
    }

    public void OnAdFinished(FyberPlugin.AdResult result)
    {
        if (result.AdFormat == FyberPlugin.AdFormat.OFFER_WALL)
        {
            // Requests the currency delta after the offer wall closes. The answer arrives in
            // OnCurrencyResponse.
            fyberVCR.Request();
            Debug.Log("**offerwall fyber close***");
        }
        if (result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
            // Only a video closed after finishing grants the pending reward, with the same effect
            // as in Update.
            if (result.Message == "CLOSE_FINISHED")
            {
                if (rewardforSpin)
                {
                    Debug.Log("WIN PRIZE = " + GetComponent<Spin_Src>().WinPrize.ToString());
                    GetComponent<General>().save.clickNeed -= GetComponent<Spin_Src>().WinPrize * 2;
                    GetComponent<Spin_Src>().WinPrize = 0;
                    rewardforSpin = false;
                }
                if (rewardForBoost)
                {
                    GetComponent<UIManager>().StartBoost();
                    GetComponent<ToastManager>().ShowStartBoost();
                    rewardForBoost = false;
                }
            }
            // A new Fyber video is requested after every rewarded-video result, whether or not it
            // finished.
            fyberVideorequester.Request();
        }
    }

    public void OnCurrencyResponse(FyberPlugin.VirtualCurrencyResponse response)
    {
        Debug.Log("**Responce fyber***");
        if (response.DeltaOfCoins > 0)
        {
            AppMetrica.Instance.ReportEvent("fyber_offers_completed");
            GetComponent<UIManager>().ShowCongrAlert(response.DeltaOfCoins.ToString());
        }
    }


    //TORO

    void ToroCredit(float total, float delta)
    {
        // Credits count only when the reported total exceeds the stored one. For example, with
        // TotalToro 100, a callback with total 150 and delta 50 shows 50 and stores 150. A repeat
        // of total 150 shows nothing.
        if ((total > GetComponent<General>().save.TotalToro) && (delta > 0))
        {
            AppMetrica.Instance.ReportEvent("offertoro_offers_completed");
            GetComponent<UIManager>().ShowCongrAlert(delta.ToString());
            GetComponent<General>().save.TotalToro = total;
        }
    }

    void ToroClose()
    {
        // Asks for the OfferToro offer-wall credits when the wall closes.
        SDKInit.Instance.GetOfferWallCredits();
    }
    public void ShowToro()
    {
        AppMetrica.Instance.ReportEvent("offertoro_offers_clicked");
        if (GetComponent<UIManager>().CheckInternetConnection())
        {

            SDKInit.Instance.ShowOfferWall();
        }
    }

    //MYOFFER

    private void MyOffersSDK_OnRewards(MyOffersRewards rewards)
    {
        Debug.Log("MyOffersSDK_OnRewards: " + JsonUtility.ToJson(rewards));
        int rewardCount = 0;


        // Sums all rewards in the payload. A sum of zero shows nothing.
        rewardCount = rewards.getSumRewards();
        if (rewardCount > 0)
        {
            AppMetrica.Instance.ReportEvent("myoffers_offers_completed");
            GetComponent<UIManager>().ShowCongrAlert(rewardCount.ToString());
        }

    }

    public void showMyOffer()
    {
        if (GetComponent<UIManager>().CheckInternetConnection())
        {
            AppMetrica.Instance.ReportEvent("myoffers_offers_clicked");
            MyOffersSDK.showOfferWall();
        }
    }

    //VUNGLE

    private void Vungle_onAdFinishedEvent(string arg1, AdFinishedEventArgs arg2)
    {
        // Only a completed Vungle view grants the pending spin or boost reward. A skipped view
        // leaves the flags set.
        if (arg2.IsCompletedView)
        {
            if (rewardforSpin)
            {
                Debug.Log("WIN PRIZE = " + GetComponent<Spin_Src>().WinPrize.ToString());
                GetComponent<General>().save.clickNeed -= GetComponent<Spin_Src>().WinPrize * 2;
                GetComponent<Spin_Src>().WinPrize = 0;
                rewardforSpin = false;
            }
            if (rewardForBoost)
            {
                GetComponent<UIManager>().StartBoost();
                GetComponent<ToastManager>().ShowStartBoost();
                rewardForBoost = false;
            }
        }
    }
}
