// Stand-in for the ironSource SDK's offer wall: no ad service. The wall opens, closes on a later
// frame and reports the credits that the host gave with Earn, 0 otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string OFFERWALL = "offerwall";
}

public class IronSourceConfig
{
    static IronSourceConfig instance;

    public static IronSourceConfig Instance => instance ??= new IronSourceConfig();
    public void setClientSideCallbacks(bool status) { }
}

public static class IronSourceEvents
{
    public static Action onOfferwallClosedEvent;
    public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
}

public class IronSource
{
    static IronSource agent;
    int earned, total;

    public static IronSource Agent => agent ??= new IronSource();
    public void init(string appKey, params string[] adUnits) { }
    public void validateIntegration() { }
    public void onApplicationPause(bool isPaused) { }

    public void showOfferwall()
    {
        Debug.Log("ironSource offer wall opened");
        Engine.Later(() => IronSourceEvents.onOfferwallClosedEvent?.Invoke());
    }

    public void getOfferwallCredits() => Engine.Later(() =>
    {
        total += earned;
        var credits = new Dictionary<string, object> { { "credits", earned }, { "totalCredits", total } };
        earned = 0;
        IronSourceEvents.onOfferwallAdCreditedEvent?.Invoke(credits);
    });

    /// <summary>The host's call: the user completes offers worth this many credits.</summary>
    public void Earn(int credits) => earned += credits;
}
