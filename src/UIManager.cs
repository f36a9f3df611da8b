using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panels, alerts and the HP counter, and the tap boost: a boost video's reward triples tap damage
/// for 5 minutes counted from save.lastBoost.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject Settings;
    public GameObject Spin;
    public GameObject QuitAlert;
    public GameObject CongrAlert;
    public Text CongrText;

    // Update is called once per frame
    void Update()
    {
        General general = GetComponent<General>();
        // Also ends a boost that ran out while the game was closed.
        general.clickCoof = (DateTime.Now - general.save.lastBoost).TotalMinutes < 5 ? 3 : 1;
    }

    public void HideSettings()
    {
        Settings.SetActive(false);
    }

    public void HideSpin()
    {
        Spin.SetActive(false);
    }

    public void ShowQuitAlert()
    {
        QuitAlert.SetActive(true);
    }

    public void SetHP(int hp)
    {
        GetComponent<General>().counterClicks.GetComponent<Text>().text = hp.ToString();
    }

    public void ShowCongrAlert(string credits)
    {
        CongrAlert.SetActive(true);
        CongrText.text = "You've earned " + credits;
    }

    public bool CheckInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GetComponent<ToastManager>().ShowNotInternetError();
            return false;
        }
        return true;
    }

    /// <summary>
    /// The boost button: the next tap shows a video, and its end calls StartBoost.
    /// </summary>
    public void BoostVideo()
    {
        GetComponent<AdManager>().rewardForBoost = true;
        GetComponent<General>().needShowVideo = true;
    }

    public void StartBoost()
    {
        GetComponent<General>().save.lastBoost = DateTime.Now;
        GetComponent<General>().clickCoof = 3;
    }
}
