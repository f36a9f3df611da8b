// Stand-in for the AdColony SDK: no ad service. A zone's ad arrives on a later frame while the
// device is online; a shown ad opens, then closes.
using System;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationPortrait }

    public class AppOptions
    {
        public AdOrientationType AdOrientation;
        public string UserId;
    }

    public class AdOptions { }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public static class Ads
    {
        public static Action<InterstitialAd> OnRequestInterstitial, OnOpened, OnClosed;

        public static void Configure(string appId, AppOptions options, string[] zoneIds) { }

        public static void RequestInterstitialAd(string zoneId, AdOptions options) => Engine.Later(() =>
        {
            if (Engine.Online) OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
        });

        public static void ShowAd(InterstitialAd ad)
        {
            Debug.Log("AdColony video shown");
            Engine.Later(() =>
            {
                OnOpened?.Invoke(ad);
                OnClosed?.Invoke(ad);
            });
        }
    }
}
