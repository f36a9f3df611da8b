/*
 * Runs a free-spin prize wheel with up to three tries, which refill three hours after the last
 * spin. Start loads the tries and the last spin time from General's save and refills them when
 * enough time has passed. StartSpin chooses the prize first and then starts the wheel animation,
 * and ChechRoulette stops the wheel once a reported segment equals that prize. While tries are at
 * zero, Update redraws a countdown each frame. Claim subtracts the prize from save.clickNeed,
 * while Double queues a rewarded video; both then close the prize alert.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Spin_Src : MonoBehaviour
{
    public GameObject rouletteSpin;
    public int WinPrize;
    public Animation anim;
    public GameObject tryes;
    /// <summary>
    /// Free tries left; copied into save.spinAv whenever a spin uses one.
    /// </summary>
    int tr;
    /// <summary>
    /// Time since lastSpin, refreshed by UpdateTimer and reused by the toast message in StartSpin.
    /// </summary>
    TimeSpan interval;

    public GameObject Timer;
    public GameObject TimerHours;
    public GameObject TimerMinutes1;
    public GameObject TimerMinutes2;
    public GameObject TimerSecundes1;
    public GameObject TimerSecundes2;
    public GameObject AlertCongr;
    public GameObject TextCongr;

    DateTime lastSpin;

    /// <summary>
    /// While true, Update calls AdManager.ShowVideo every frame and clears this flag once that call
    /// returns true; StartSpin refuses to spin in the meantime.
    /// </summary>
    bool neesShowVideo;
    // Start is called before the first frame update
    void Start()
    {
        tr = GetComponent<General>().save.spinAv;
        lastSpin = GetComponent<General>().save.lastSpin;
        print(lastSpin);
        if (tr < 3)
        {
            TimeSpan difference = DateTime.Now -lastSpin;
            print(difference);
            // Abs makes a last spin more than three hours in the future count as expired too.
            if (Mathf.Abs((float)difference.TotalHours) > 3.0f)
            {
                tr = 3;
            }
            print(tr);
            if (tr > 3)
            {
                tr = 3;
            }
        }
        tryes.GetComponent<Text>().text = "FREE TRIES: " + tr.ToString();

        if (tr < 1) { 
            ShowTimer();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tr == 0) {
            UpdateTimer();
        }

        if (neesShowVideo) 
        {
            neesShowVideo = !GetComponent<AdManager>().ShowVideo();
        }
    }

    public void StartSpin() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        AppMetrica.Instance.ReportEvent("Spin_play");
        if (!GetComponent<AdManager>().needShowBanner && !neesShowVideo)
        {
            if (tr > 0)
            {
                if (rouletteSpin.GetComponent<Animator>().GetBool("IsPlaying") == false)
                {
                    // Int Range excludes its upper bound, so rWin runs from 0 to 100, which is 101
                    // values. 0 to 39 give 300, 40 to 79 give 500, 80 to 94 give 700 and 95 to 100
                    // give 1000, roughly 40, 40, 15 and 6 percent.
                    int rWin = UnityEngine.Random.Range(0, 100 + 1);
                    rouletteSpin.GetComponent<Animator>().Play("New State");
                    rouletteSpin.GetComponent<Animator>().speed = 1f;
                    if (rWin < 40)
                    {
                        WinPrize = 300;
                    }
                    else if (rWin < 80)
                    {
                        WinPrize = 500;
                    }
                    else if (rWin < 95)
                    {
                        WinPrize = 700;
                    }
                    else if (rWin < 101)
                    {
                        WinPrize = 1000;
                    }
                    tr--;
                    GetComponent<General>().save.spinAv = tr;
                    lastSpin = DateTime.Now;
                    GetComponent<General>().save.lastSpin = lastSpin;
                    tryes.GetComponent<Text>().text = "FREE TRIES: " + tr.ToString();
                    rouletteSpin.GetComponent<Animator>().SetBool("IsPlaying", true);
                    rouletteSpin.GetComponent<Animator>().SetBool("StartRoute", true);
                    if (tr == 0)
                    {
                        ShowTimer();
                    }
                }
            }
            else
            {
                // Same remaining-time arithmetic as UpdateTimer, built from the interval that
                // UpdateTimer last stored.
                TimeSpan left = new TimeSpan(3, 0, 0) - new TimeSpan(interval.Hours, interval.Minutes, interval.Seconds);
                string seconds = left.Seconds.ToString("00");
                string minutes = left.Minutes.ToString("00");
                string hours = left.Hours.ToString();
                string str = "New spins will be available in " + hours + ":" + minutes + ":" + seconds;

                GetComponent<ToastManager>().ShowSpinToast(str);
            }
        }
        else 
        {
            GetComponent<ToastManager>().waitForServerConnect();
        }
    }

    public void ChechRoulette(int rWin)
    {
        print("STOP");
        // Only the segment that matches the prize chosen in StartSpin halts the wheel; any other
        // value leaves it turning.
        if (rWin == WinPrize)
        {
            rouletteSpin.GetComponent<Animator>().speed = 0;
            rouletteSpin.GetComponent<Animator>().SetBool("IsPlaying", false);
            AlertCongr.SetActive(true);
            TextCongr.GetComponent<Text>().text = "Yoy've done " + WinPrize.ToString() + " HP damage";
        }
    }

    public void ShowTimer()
    {
        Timer.SetActive(true);
    }

    public void UpdateTimer()
    {
        DateTime now = DateTime.Now;
        interval = now - lastSpin;

        if (interval.TotalHours >= 3)
        {
            if (tr < 3)
            {
                tr = 3;
            }
            tryes.GetComponent<Text>().text = "FREE TRIES: " + tr.ToString();
            Timer.SetActive(false);
        }

        // Uses the Hours, Minutes and Seconds parts of the interval, so 1:25:07 elapsed gives
        // 1:34:53 left, shown as "1", "3", "4", "5", "3". Padding minutes and seconds to two
        // digits keeps both indexes below valid.
        TimeSpan left = new TimeSpan(3, 0, 0) - new TimeSpan(interval.Hours, interval.Minutes, interval.Seconds);
        string seconds = left.Seconds.ToString("00");
        string minutes = left.Minutes.ToString("00");
        string hours = left.Hours.ToString();
        TimerHours.GetComponent<Text>().text = hours;
        TimerMinutes1.GetComponent<Text>().text = minutes[0].ToString();
        TimerMinutes2.GetComponent<Text>().text = minutes[1].ToString();
        TimerSecundes1.GetComponent<Text>().text = seconds[0].ToString();
        TimerSecundes2.GetComponent<Text>().text = seconds[1].ToString();
    }

    public void HideAlert()
    {
        AlertCongr.SetActive(false);
        if (tr <= 0) 
        {
            // When no tries remain, schedules an Android notification 3 hours (10,800,000 ms)
            // after the alert closes.
            TimeSpan t = new TimeSpan(3, 0, 0);
            Area730.Notifications.NotificationBuilder builder = new Area730.Notifications.NotificationBuilder(15, "Try Your Lucj Wheel!", "Spin to get money NOW!");
            builder.setTicker("Spen to get money NOW").setDefaults(-1).setDelay((long)t.TotalMilliseconds).setGroup("Group 1").setColor("#B30000");
            Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
        }
    }

    public void Claim() 
    {
        GetComponent<AdManager>().ShowInterstitalAd();
        // The prize is taken off save.clickNeed, matching the damage figure shown in the alert
        // text.
        GetComponent<General>().save.clickNeed -= WinPrize;
        HideAlert();
    }

    public void Double() 
    {
        // The video is requested from Update rather than here, so it is retried each frame until
        // AdManager reports that it was shown.
        neesShowVideo = true;
        GetComponent<AdManager>().rewardforSpin = true;
        HideAlert();
    }
}
