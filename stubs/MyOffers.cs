// Stand-in for the MyOffers SDK: no offer service. The wall opens and, as it closes on a later
// frame, reports the rewards that the host gave with Earn, none otherwise.
using System;
using System.Linq;
using UnityEngine;

public class MyOffersRewards
{
    public int[] rewards = new int[0];

    public int getSumRewards() => rewards.Sum();
}

public static class MyOffersSDK
{
    static int earned;
    public static Action<MyOffersRewards> OnRewards;

    public static void setDebug(bool debug) { }
    public static void init(string appId, string userId) { }

    public static void showOfferWall()
    {
        Debug.Log("MyOffers offer wall opened");
        Engine.Later(() =>
        {
            var rewards = new MyOffersRewards { rewards = earned > 0 ? new[] { earned } : new int[0] };
            earned = 0;
            OnRewards?.Invoke(rewards);
        });
    }

    /// <summary>The host's call: the user completes an offer worth this reward.</summary>
    public static void Earn(int reward) => earned += reward;
}
