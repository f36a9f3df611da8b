// Stand-in for the Fyber SDK: no ad service. Requested ads arrive, or are reported missing, on a
// later frame; a started ad finishes with CLOSE_FINISHED, and the currency requester reports the
// coins that the host gave with Earn, 0 otherwise.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { OFFER_WALL, REWARDED_VIDEO }

    public class AdResult
    {
        public AdFormat AdFormat;
        public string Message;
    }

    public class VirtualCurrencyResponse
    {
        public double DeltaOfCoins;
    }

    public static class FyberCallback
    {
        public static Action<Ad> AdAvailable;
        public static Action<AdFormat> AdNotAvailable;
        public static Action<AdResult> AdFinished;
        public static Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
    }

    public class Fyber
    {
        public static Fyber With(string appId) => new Fyber();
        public Fyber WithSecurityToken(string securityToken) => this;
        public void Start() { }
    }

    public class Ad
    {
        public AdFormat AdFormat;

        public void Start()
        {
            Debug.Log(AdFormat == AdFormat.OFFER_WALL ? "Fyber offer wall opened" : "Fyber video shown");
            Engine.Later(() => FyberCallback.AdFinished?.Invoke(new AdResult { AdFormat = AdFormat, Message = "CLOSE_FINISHED" }));
        }
    }

    public abstract class Requester
    {
        internal AdFormat format;

        public void Request() => Engine.Later(() =>
        {
            if (Engine.Online) FyberCallback.AdAvailable?.Invoke(new Ad { AdFormat = format });
            else FyberCallback.AdNotAvailable?.Invoke(format);
        });
    }

    public class OfferWallRequester : Requester
    {
        public static OfferWallRequester Create() => new OfferWallRequester { format = AdFormat.OFFER_WALL };
    }

    public class RewardedVideoRequester : Requester
    {
        public static RewardedVideoRequester Create() => new RewardedVideoRequester { format = AdFormat.REWARDED_VIDEO };
    }

    public class VirtualCurrencyRequester
    {
        static double earned;

        public static VirtualCurrencyRequester Create() => new VirtualCurrencyRequester();

        public void Request() => Engine.Later(() =>
        {
            if (!Engine.Online) return;
            var response = new VirtualCurrencyResponse { DeltaOfCoins = earned };
            earned = 0;
            FyberCallback.VirtualCurrencySuccess?.Invoke(response);
        });

        /// <summary>The host's call: the user completes offers worth this many coins.</summary>
        public static void Earn(double coins) => earned += coins;
    }
}
