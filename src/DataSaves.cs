/*
 * Holds the player's saved progress, which General writes and reads as one object with
 * BinaryFormatter.
 */
using System;

[Serializable]

public class DataSaves
{

    public bool firstStart = true;
    public int spinAv = 3;
    private float timers = 332000f;

    public float clicks = 1000000;

    public int GameState = 1;
    public int golemState = 1;

    public DateTime lastBoost;
    public DateTime lastSpin;
    public DateTime lastTimeInGame;
    public int DayCounter = 1;

    public string saveEmail = string.Empty;
    public bool playSound = true;

    public float TotalToro;

    /// <summary>
    /// The value is kept scaled in timers: setting 1,000,000 stores 332000, and reading divides by
    /// 0.332 again. The default of 332000 therefore means 1,000,000 clicks left. clicks keeps the
    /// raw value.
    /// </summary>
    public float clickNeed
    {
        set
        {
            timers = value * 0.332f;
            clicks = value;
        }
        get
        {
            return timers / 0.332f;
        }
    }
   
}
