/*
 * Shows the daily-reward popup for one day of the streak and credits that day's reward by lowering
 * the remaining clicks. Closing the popup counts as one click and requests an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward_Src : MonoBehaviour
{
    public GameObject DailyAlert;
    public GameObject[] rewardIcons;
    public Color blackColor;
    public GameObject checkIcon;
    /// <summary>
    /// One reward per streak day, with day 1 at index 0. dayCounter must be 1 to 14.
    /// </summary>
    int[] rewards = new int[] { 500, 500, 600, 700, 800, 900, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000 };

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowDailyReward(int dayCounter)
    {
        DailyAlert.SetActive(true);
        rewardIcons[dayCounter-1].GetComponent<Image>().color = blackColor;
        rewardIcons[dayCounter-1].transform.GetChild(0).gameObject.SetActive(true);

        // The reward is taken off when the popup opens, not when it closes. For example, day 3
        // lowers clickNeed by 600.
        GetComponent<General>().save.clickNeed -= rewards[dayCounter - 1];
    }

    public void GetReward()
    {
        DailyAlert.SetActive(false);
        GetComponent<General>().ClickFunc();
        GetComponent<AdManager>().ShowInterstitalAd();

    }
}
