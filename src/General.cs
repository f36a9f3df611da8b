/*
 * Owns the saved progress and the core click loop. Awake loads the save file or starts a new one,
 * restores HP, the progress bar and the golem stage, and uses the hours since the last launch to
 * decide on a daily reward and a repeating reminder. Each click lowers clickNeed, updates the UI
 * and the golem stage, may start a pending rewarded video through AdManager, and calls WinFunction
 * when nothing is left. Progress is written with BinaryFormatter on quit and on focus loss. It is
 * read back through a binder that accepts only the DataSaves and DateTime type names.
 */
using UnityEngine;
using UnityEngine.UI;
using Area730.Notifications;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class General : MonoBehaviour
{
    public GameObject counterClicks;
    public int clickCoof = 1;
    public GameObject golemSprite;
    public GameObject ProgressBar;
    int clicksNeeds;

    string savePath;
    public DataSaves save;

    public bool wasFirtsStart;

    public bool needShowVideo;
    int clicksInLastVideo;

    bool win;

    /// <summary>
    /// One row per GameState 1 to 4, each with nine falling thresholds that split clickNeed into
    /// golem stages 1 to 10. A GameState outside 1 to 4 would index past the rows.
    /// </summary>
    float[,] stateClicks = new float[,]
    {
        {995000, 985000,  850000, 725000,   600000,   550000, 400000, 275000, 100000},
        {1351000,   1200001,    1050001,    900001,     750001,     600001,     450001,     300001,     150001},
        {1800000,   1600001,    1400001,    1200001,    1000001,    800001,     600001,     400001,     200001},
        {2250001,   2000001,    1750001,    1500001,    1250001,    1000001,    750001,     500001,     250001 }
    };









    // Use this for initialization
    void Awake()
    {
        savePath = Application.persistentDataPath + "/savesG12321.dat";

        #region Save
        print("Hello");

        if (!File.Exists(savePath))
        {
            Debug.Log("File not found");
            save = new DataSaves();
            print(save.clickNeed);
        }
        else
        {
            LoadData();


        }
        #endregion

        // HP and bar are set from the loaded or new save before the golem stage is chosen.
        GetComponent<UIManager>().SetHP((int)save.clickNeed);
        BarChanged();

        Debug.Log("GOLEM STATE " + save.golemState.ToString());
        // Stage 1 is forced while more than 995000 clicks remain, using the first row's threshold
        // whatever the GameState.
        if (save.clickNeed > 995000)
        {
            save.golemState = 1;
        }
        golemSprite.GetComponent<GolemScr>().SetState(save.golemState);

        int needGift = 0;
        DateTime timeInGame = DateTime.Now;
        
        if (!save.firstStart)
        {
            
            // Hours since the previous launch, taken from the lastTimeInGame that Awake stored on
            // that launch.
            TimeSpan ts = timeInGame - save.lastTimeInGame;
            Debug.Log("TOTAL HOURS" + ts.TotalHours);
            Debug.Log("LAST IN GAME" + save.lastTimeInGame.ToString());

            // A return 24 to under 48 hours after the last launch continues the streak, and more
            // than 48 resets to day 1. Under 24 hours, or exactly 48, gives nothing.
            if ((ts.TotalHours >= 24) && (ts.TotalHours < 48))
            {
                needGift = 1;
                SetdDailyNotif();
            }
            else if (ts.TotalHours > 48)
            {
                needGift = 2;
                SetdDailyNotif();
            }

            if (needGift == 1)
            {
                // After day 14 the streak starts over at day 1.
                save.DayCounter = save.DayCounter % 14 + 1;
                GetComponent<DailyReward_Src>().ShowDailyReward(save.DayCounter);
            }
            else if (needGift > 1)
            {
                save.DayCounter = 1;
                GetComponent<DailyReward_Src>().ShowDailyReward(save.DayCounter);
            }

        }
        else
        {
            // On the first launch no popup appears here. ClickFunc shows the day-1 reward once
            // play starts.
            wasFirtsStart = true;
            SetdDailyNotif();
        }

        // Stored now, so the next launch measures its gap from this one.
        save.lastTimeInGame = DateTime.Now;

        clicksInLastVideo = (int)save.clickNeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the topmost panel in this order: settings, then spin, otherwise the
            // quit prompt.
            if (GetComponent<UIManager>().Settings.activeSelf == true)
            {
                GetComponent<UIManager>().HideSettings();
            }
            else
            {
                if (GetComponent<UIManager>().Spin.activeSelf == true)
                {
                    GetComponent<UIManager>().HideSpin();
                }
                else
                {
                    GetComponent<UIManager>().ShowQuitAlert();
                }
            }
        }
    }

    public void ClickFunc()
    {
        // Clicks are ignored after a win and while a tutorial is shown.
        if (!win && !GetComponent<Tutorials>().showTut)
        {
            GetComponent<SoundsManager>().PlayClick();
            save.clickNeed -= clickCoof;
            GetComponent<NumbersFly>().NewClick(clickCoof);
            GetComponent<UIManager>().SetHP((int)save.clickNeed);
            BarChanged();

            // On the first launch the day-1 reward appears once clickNeed drops below 999950.
            // Starting from 1,000,000 with clickCoof 1, that is the 51st click.
            if (wasFirtsStart && save.clickNeed < 999950)
            {

                GetComponent<DailyReward_Src>().ShowDailyReward(save.DayCounter);
                wasFirtsStart = false;
            }

            if (needShowVideo)
            {
                // ShowVideo returns true only when it started an ad. On false the flag stays set,
                // so the next click tries the next network in its rotation.
                needShowVideo = !GetComponent<AdManager>().ShowVideo();
                if (!needShowVideo)
                {


                    clicksInLastVideo = (int)save.clickNeed;
                }
            }





            int state = save.GameState - 1;
            int golemState = save.golemState;
            // Walks the current GameState's row from the top, and the first threshold clickNeed
            // exceeds sets the stage. For example, GameState 1 with 800000 left falls between
            // 850000 and 725000, giving stage 4. The comparisons are strict, so a value exactly
            // equal to a threshold matches no branch and keeps the saved stage.
            if (save.clickNeed > stateClicks[state, 0])
            {
                golemState = 1;
            }
            else
            {
                if (save.clickNeed < stateClicks[state, 0] && save.clickNeed > stateClicks[state, 1])
                {
                    golemState = 2;
                }
                else
                {
                    if (save.clickNeed < stateClicks[state, 1] && save.clickNeed > stateClicks[state, 2])
                    {
                        golemState = 3;
                    }
                    else
                    {
                        if (save.clickNeed < stateClicks[state, 2] && save.clickNeed > stateClicks[state, 3])
                        {
                            golemState = 4;
                        }
                        else
                        {
                            if (save.clickNeed < stateClicks[state, 3] && save.clickNeed > stateClicks[state, 4])
                            {
                                golemState = 5;
                            }
                            else
                            {
                                if (save.clickNeed < stateClicks[state, 4] && save.clickNeed > stateClicks[state, 5])
                                {
                                    golemState = 6;
                                }
                                else
                                {
                                    if (save.clickNeed < stateClicks[state, 5] && save.clickNeed > stateClicks[state, 6])
                                    {
                                        golemState = 7;
                                    }
                                    else
                                    {
                                        if (save.clickNeed < stateClicks[state, 6] && save.clickNeed > stateClicks[state, 7])
                                        {
                                            golemState = 8;
                                        }
                                        else
                                        {
                                            if (save.clickNeed < stateClicks[state, 7] && save.clickNeed > stateClicks[state, 8])
                                            {
                                                golemState = 9;

                                            }
                                            else
                                            {
                                                if (save.clickNeed < stateClicks[state, 8])
                                                {
                                                    golemState = 10;
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }


            print(golemState);
            // The golem sprite is touched only when the stage actually changes.
            if (golemState != save.golemState)
            {
                golemSprite.GetComponent<GolemScr>().SetState(golemState);
                save.golemState = golemState;
            }
            // Reaching zero or below ends the level. The win flag set there blocks further clicks.
            if (save.clickNeed <= 0)
            {
                WinFunction();
            }

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //click position
            pos.z += 1;
            GameObject parCl = (GameObject)Instantiate(Resources.Load("prefabs/Stones")); // click particle instantiate
            parCl.transform.position = pos; // particle position = click position

            GameObject click = (GameObject)Instantiate(Resources.Load("Golem/breakPr")); //click vfx instantiate
            // Random.Range with int arguments excludes the upper bound, so the effect is shifted
            // by -0.5 to 0.49 units on each axis.
            pos += Vector3.right * UnityEngine.Random.Range(-50, 50) / 100 + Vector3.up * UnityEngine.Random.Range(-50, 50) / 100;
            click.transform.position = pos; // click position
        }
    }

    public void BarChanged()
    {
        // st is the level's starting amount: 1,000,000 for GameState 1, plus 500,000 per later
        // state. For example, GameState 2 with 1,200,000 left gives (1,500,000 − 1,200,000) /
        // 1,500,000 = 0.2.
        float st = 1000000 + (save.GameState - 1) * 500000;
        ProgressBar.GetComponent<Scrollbar>().value = (st - save.clickNeed) / st;
    }

    public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any previous save, so each save holds only the latest state.
        FileStream file = File.Create(savePath);
        bf.Serialize(file, save);
        file.Close();
    }

    void LoadData()
    {
        if (File.Exists(savePath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits which type names the file may name. Any other type makes
            // Deserialize throw.
            bf.Binder = new SaveBinder();
            FileStream file = File.Open(savePath, FileMode.Open);
            // The finally block closes the file even when deserialization throws. The exception
            // still propagates to Awake.
            try
            {
                save = (DataSaves)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }

    private void OnApplicationQuit()
    {
        SaveData();
    }

    public void WinFunction()
    {
        print("Win");
        win = true;
        // Refills clickNeed to the current GameState's starting amount, the same amount BarChanged
        // uses as its full bar.
        save.clickNeed = 1000000 + (save.GameState - 1) * 500000;
        save.golemState = 1;

        Instantiate(Resources.Load("prefabs/Flare"));

        // Hides the game UI through the Canvas animator before the win alert opens.
        GameObject.Find("Canvas").GetComponent<Animator>().SetBool("HideUI", true);
        GetComponent<WinScr>().ShowAlert();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Saving on focus loss covers mobile cases where the app is backgrounded and killed
        // without OnApplicationQuit running.
        if (!hasFocus)
        {
            SaveData();
        }
    }

    void SetdDailyNotif()
    {
        // The reminder first fires 24 hours after scheduling, then repeats every 24 hours, under
        // the fixed notification id 12.
        TimeSpan timespan = new TimeSpan(24, 0, 0);
        NotificationBuilder builder = new NotificationBuilder(12, "Get your Daily Reward", "Earn 50 USD PayPal GiftCard!");
        builder.setTicker("Earn 50 USD PayPal GiftCard!").setDefaults(-1).setDelay((long)timespan.TotalMilliseconds)
            .setGroup("Group 1")
            .setRepeating(true)
            .setInterval((long)timespan.TotalMilliseconds)
            .setColor("#B30000");

        AndroidNotifications.scheduleNotification(builder.build());
    }

    /// <summary>
    /// Maps type names from the save file to types: only DataSaves and DateTime resolve, and any
    /// other name throws SerializationException, which fails LoadData.
    /// </summary>
    sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(DataSaves).FullName)
            {
                return typeof(DataSaves);
            }
            if (typeName == typeof(DateTime).FullName)
            {
                return typeof(DateTime);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
