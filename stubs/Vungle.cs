// Stand-in for the Vungle SDK: no ad service. A placement loads on a later frame while the device is
// online, and a played video is used up and finishes with a completed view.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
}

public static class Vungle
{
    static HashSet<string> loaded;
    public static Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId, string[] placements) { }

    public static void loadAd(string placement) => Engine.Later(() =>
    {
        if (Engine.Online) (loaded ??= new HashSet<string>()).Add(placement);
    });

    public static bool isAdvertAvailable(string placement) => loaded?.Contains(placement) == true;

    public static void playAd(string placement)
    {
        loaded.Remove(placement);
        Debug.Log("Vungle video shown");
        Engine.Later(() => onAdFinishedEvent?.Invoke(placement, new AdFinishedEventArgs { IsCompletedView = true }));
    }
}
