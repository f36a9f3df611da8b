// Stand-in for the Google Mobile Ads SDK: no ad service. Ads load on a later frame while the device
// is online, and a shown rewarded video plays to its end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }
    public class Reward : EventArgs { }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, unlike the real SDK, which starts its ad services.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) =>
            Engine.Later(() => Debug.Log(Engine.Online ? "AdMob banner shown" : "AdMob banner failed to load"));
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Engine.Later(() =>
        {
            if (Engine.Online) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
        });

        /// <summary>
        /// Only logs, where the real Show displays the loaded ad full screen.
        /// </summary>
        public void Show() => Debug.Log("AdMob interstitial shown");
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => Engine.Later(() => loaded = Engine.Online);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("AdMob video shown");
            Engine.Later(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
