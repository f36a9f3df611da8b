// Stand-in for the AppMetrica analytics SDK: no analytics service; events are written to the console.
using System;
using UnityEngine;

public class YandexAppMetricaConfig
{
    public string ApiKey;
}

public class AppMetrica
{
    static AppMetrica instance;

    public static AppMetrica Instance => instance ??= new AppMetrica();
    public event Action<YandexAppMetricaConfig> OnActivation;

    public void ActivateWithAPIKey(string apiKey) =>
        Engine.Later(() => OnActivation?.Invoke(new YandexAppMetricaConfig { ApiKey = apiKey }));

    public void ReportEvent(string message) => Debug.Log("AppMetrica event: " + message);
}
