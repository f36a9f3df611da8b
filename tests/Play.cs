using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene in a fresh save folder and plays the player's commands.</summary>
static class Play
{
    static StringWriter log;

    public static string Log => log.ToString();
    public static General Game => Get<General>();
    public static string HP => Game.counterClicks.GetComponent<Text>().text;

    /// <summary>A new game, or one whose save the edit writes before the launch.</summary>
    public static void Start(Action<DataSaves> edit = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        if (edit != null)
        {
            DataSaves save = new DataSaves();
            edit(save);
            Write(save);
        }
        Launch();
    }

    /// <summary>A player who finished the tutorial and launched the game just now.</summary>
    public static void Returning(Action<DataSaves> edit = null) => Start(save =>
    {
        save.firstStart = false;
        save.lastTimeInGame = DateTime.Now;
        edit?.Invoke(save);
    });

    /// <summary>Launches the game again on the save that the last one left.</summary>
    public static void Launch()
    {
        log = new StringWriter();
        Console.SetOut(log);
        SceneManager.LoadScene(Scene.Build);
        // The first frame starts the scripts; the SDKs answer in the second.
        Engine.Step(Scene.Frame);
        Engine.Step(Scene.Frame);
    }

    public static void Write(object save)
    {
        using FileStream file = File.Create(Application.persistentDataPath + "/savesG12321.dat");
        new BinaryFormatter().Serialize(file, save);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Scene.Command(command);
    }

    public static T Get<T>() => Scene.MainCamera.GetComponent<T>();
    public static bool Shown(string popup) => Scene.Popups.First(p => p.name == popup).activeSelf;
}
