// Stand-in for the OfferToro SDK: no offer service. The wall opens, closes on a later frame, and
// the credits it reports are the running total and the part that the host gave with Earn since the
// last report.
using System;
using UnityEngine;

public class OTOfferWallSettings
{
    static OTOfferWallSettings instance;

    public static OTOfferWallSettings Instance => instance ??= new OTOfferWallSettings();
    public void configInit(string appId, string secretKey, string userId) { }
}

public class DelegateController
{
    static DelegateController instance;

    public static DelegateController Instance => instance ??= new DelegateController();
    public Action<float, float> CreditedOWAction;
    public Action CloseOWAction;
    public void Create() { }
}

public class SDKInit
{
    static SDKInit instance;
    float earned, total;

    public static SDKInit Instance => instance ??= new SDKInit();

    public void ShowOfferWall()
    {
        Debug.Log("OfferToro offer wall opened");
        Engine.Later(() => DelegateController.Instance.CloseOWAction?.Invoke());
    }

    public void GetOfferWallCredits() => Engine.Later(() =>
    {
        float delta = earned;
        total += earned;
        earned = 0;
        DelegateController.Instance.CreditedOWAction?.Invoke(total, delta);
    });

    /// <summary>The host's call: the user completes offers worth this many credits.</summary>
    public void Earn(float credits) => earned += credits;
}
