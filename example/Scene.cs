// The engine's part of the game: Unity scenes are not written, so Build makes the objects that the
// scripts' public fields name, wires them as the scene would and registers the assets that the
// scripts load. Command plays one typed line of the player's input; Status prints what shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Length of one frame in seconds; every command that steps the engine advances it by this
    /// much, so wait 0.25 runs frames at t = 0, 0.1 and 0.2, three in all.
    /// </summary>
    public const float Frame = 0.1f;

    /// <summary>
    /// Sprite names that Build registers under the Golem/ prefix, so a Resources.Load of Golem/
    /// plus any of them returns a blank sprite of that name.
    /// </summary>
    static readonly string[] golemSprites =
    {
        "golem_hand_left", "golem_leg_left", "golem_leg_right", "golem_hand_rigt", "golem_6",
        "golem_hand_left_state_2", "golem_hand_left_state_3", "golem_hand_left_state_4", "golem_hand_left_state_5",
        "golem_hand_rigt_state_2", "golem_hand_rigt_state_3", "golem_hand_rigt_state_4", "golem_hand_rigt_state_5",
        "golem_hand_rigt_state_6", "golem_leg_right_state_6", "golem_leg_left_state_6", "golem_6_state_8",
        "golem_hand_left_state_9", "golem_6_state_10"
    };

    /// <summary>The panels, alerts and toasts, named in the status line while shown.</summary>
    public static List<GameObject> Popups = new List<GameObject>();
    /// <summary>
    /// MainCamera carries every manager script, so they reach each other by GetComponent and press
    /// finds them there; Golem is the object that tap clicks.
    /// </summary>
    public static GameObject MainCamera, Golem;

    /// <summary>
    /// Runs inside SceneManager.LoadScene, after the engine is reset and before any script wakes,
    /// so Awake already sees every field set here.
    /// </summary>
    public static void Build()
    {
        Popups.Clear();
        foreach (string sprite in golemSprites)
        {
            Engine.Register("Golem/" + sprite, new Sprite { name = sprite });
        }
        // Register takes these prefabs back out of the scene, which their constructor joined, so
        // they get no frames until Instantiate copies them in.
        Engine.Register("prefabs/Stones", Particles("Stones"));
        Engine.Register("Golem/breakPr", Particles("breakPr"));
        Engine.Register("prefabs/NumbOne", Number("NumbOne"));
        Engine.Register("prefabs/NumbThree", Number("NumbThree"));
        Engine.Register("prefabs/Flare", new GameObject("Flare"));

        // The tag is what Camera.main looks for.
        MainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        MainCamera.AddComponent<Camera>();
        General general = MainCamera.AddComponent<General>();
        UIManager ui = MainCamera.AddComponent<UIManager>();
        WinScr win = MainCamera.AddComponent<WinScr>();
        DailyReward_Src daily = MainCamera.AddComponent<DailyReward_Src>();
        SoundsManager sounds = MainCamera.AddComponent<SoundsManager>();
        Spin_Src spin = MainCamera.AddComponent<Spin_Src>();
        ToastManager toasts = MainCamera.AddComponent<ToastManager>();
        Tutorials tutorials = MainCamera.AddComponent<Tutorials>();
        NumbersFly numbers = MainCamera.AddComponent<NumbersFly>();
        MainCamera.AddComponent<AdManager>();

        // Golem must exist before the Part calls, because each one parents its body part under it.
        Golem = new GameObject("Golem");
        Golem.AddComponent<Animator>();
        GolemScr golem = Golem.AddComponent<GolemScr>();
        golem.leftHand = Part("leftHand");
        golem.rightHand = Part("rightHand");
        golem.rightLeg = Part("rightLeg");
        golem.leftLeg = Part("leftLeg");
        golem.body = Part("body");
        general.golemSprite = Golem;
        general.counterClicks = Label("HP").gameObject;
        general.ProgressBar = new GameObject("ProgressBar");
        general.ProgressBar.AddComponent<Scrollbar>();
        new GameObject("Canvas").AddComponent<Animator>();

        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "background", bounds = new Bounds { size = new Vector3(10, 20, 0) } };
        background.AddComponent<Backgrresize>();

        // Each Popup starts hidden, so its scripts wake when it is shown rather than at load, and
        // it is listed for Status and for open and close.
        ui.Settings = Popup("Settings");
        ui.Spin = Popup("Spin");
        ui.QuitAlert = Popup("QuitAlert");
        ui.CongrAlert = Popup("CongrAlert");
        // Parented under CongrAlert, the text is hidden whenever the alert is.
        ui.CongrText = Label("CongrText", ui.CongrAlert);
        win.alert = Popup("WinAlert");

        daily.DailyAlert = Popup("DailyAlert");
        daily.blackColor = new Color(0, 0, 0, 1);
        // Fourteen icons named Day1 to Day14, each given a hidden child named check below.
        daily.rewardIcons = Enumerable.Range(1, 14).Select(day => Element<Image>("Day" + day)).ToArray();
        foreach (GameObject icon in daily.rewardIcons)
        {
            GameObject check = new GameObject("check");
            check.SetActive(false);
            check.transform.SetParent(icon.transform);
        }

        sounds.clip = MainCamera.AddComponent<AudioSource>();
        sounds.click = new AudioClip { name = "click" };
        sounds.buttonClick = new AudioClip { name = "buttonClick" };
        // The slide command writes this bar's value.
        sounds.bar = Element<Scrollbar>("SoundBar").GetComponent<Scrollbar>();

        // The wheel holds an Animator and the AnimationState that WheelClip feeds while the wheel
        // turns.
        GameObject wheel = new GameObject("Wheel");
        wheel.AddComponent<Animator>();
        wheel.AddComponent<AnimationState>();
        wheel.AddComponent<WheelClip>();
        spin.rouletteSpin = wheel;
        spin.tryes = Label("Tries").gameObject;
        spin.Timer = Popup("Timer");
        spin.TimerHours = Label("TimerHours", spin.Timer).gameObject;
        spin.TimerMinutes1 = Label("TimerMinutes1", spin.Timer).gameObject;
        spin.TimerMinutes2 = Label("TimerMinutes2", spin.Timer).gameObject;
        spin.TimerSecundes1 = Label("TimerSecundes1", spin.Timer).gameObject;
        spin.TimerSecundes2 = Label("TimerSecundes2", spin.Timer).gameObject;
        spin.AlertCongr = Popup("AlertCongr");
        spin.TextCongr = Label("TextCongr", spin.AlertCongr).gameObject;

        // Gives each field that ToastManager itself declares a hidden popup named after the field,
        // with a ToastScr; the DeclaringType filter keeps inherited public fields such as
        // gameObject from being overwritten.
        foreach (var field in typeof(ToastManager).GetFields().Where(f => f.DeclaringType == typeof(ToastManager)))
        {
            GameObject toast = Popup(field.Name);
            toast.AddComponent<ToastScr>();
            field.SetValue(toasts, toast);
        }
        // Must follow the loop, which is what fills spinToast.
        Label("message", toasts.spinToast);

        // Thirteen images TutImage0 to TutImage12, six texts and two sprites, each numbered from
        // 0.
        tutorials.elementsImage = Enumerable.Range(0, 13).Select(i => Element<Image>("TutImage" + i)).ToArray();
        tutorials.elementsText = Enumerable.Range(0, 6).Select(i => Label("TutText" + i).gameObject).ToArray();
        tutorials.elementsSprite = Enumerable.Range(0, 2).Select(i => Element<SpriteRenderer>("TutSprite" + i)).ToArray();
        tutorials.blackoutCOlor = new Color(0.3f, 0.3f, 0.3f, 1);
        tutorials.ZeroTut = Popup("ZeroTut");
        tutorials.FirstTut = Popup("FirstTut");
        tutorials.SecondTut = Popup("SecondTut");
        tutorials.ThirdTut = Popup("ThirdTut");
        tutorials.FourthTut = Popup("FourthTut");
        tutorials.FifthTut = Popup("FifthTut");

        numbers.rangeX = 2;
        numbers.rangeY = 3;
    }

    /// <summary>Plays one line of input: tap [N], press Script.Method, open NAME, close NAME,
    /// slide VALUE, key KEYCODE, wait SECONDS, offline, online. Frames are 0.1 s apart.</summary>
    public static void Command(string line)
    {
        // Words are split on spaces with empties dropped; the second word is the argument, null
        // when absent, and any further words are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        // A blank line gives null here and falls through to default.
        switch (words.FirstOrDefault())
        {
            case "tap":
                // A missing count means one tap; each tap is clicked and then stepped, so tap 3
                // spends three frames, and the return skips the extra frame at the end.
                for (int i = 0; i < (arg == null ? 1 : int.Parse(arg)); i++)
                {
                    Engine.Click(Golem);
                    Engine.Step(Frame);
                }
                return;
            case "wait":
                for (float t = 0; t < float.Parse(arg, CultureInfo.InvariantCulture); t += Frame)
                {
                    Engine.Step(Frame);
                }
                return;
            case "press":
                string[] call = arg.Split('.');
                // press UIManager.BoostVideo finds the first script on MainCamera whose type is
                // named UIManager and invokes its public BoostVideo, which must take no arguments.
                MonoBehaviour script = MainCamera.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == call[0]);
                script.GetType().GetMethod(call[1]).Invoke(script, null);
                break;
            case "open":
            case "close":
                // First throws when no popup has that name.
                Popups.First(p => p.name == arg).SetActive(words[0] == "open");
                break;
            case "slide":
                SoundsManager sounds = MainCamera.GetComponent<SoundsManager>();
                sounds.bar.value = float.Parse(arg, CultureInfo.InvariantCulture);
                // Called directly, since setting value alone triggers nothing.
                sounds.SoundChecker();
                break;
            case "key":
                // The key counts as down only for the frame stepped below; Step clears it at the
                // end.
                Engine.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "offline":
            case "online":
                // Any value but NotReachable counts as online for the SDKs' answers.
                Application.internetReachability = words[0] == "online"
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // One frame lets the scripts' Update see the change.
        Engine.Step(Frame);
    }

    /// <summary>
    /// Joins the HP label, the golem state from the save, the tries label, clickCoof and the
    /// comma-separated names of popups whose own active flag is set.
    /// </summary>
    public static string Status()
    {
        General general = MainCamera.GetComponent<General>();
        return "HP " + general.counterClicks.GetComponent<Text>().text
            + " | golem " + general.save.golemState
            + " | " + MainCamera.GetComponent<Spin_Src>().tryes.GetComponent<Text>().text
            + " | coof " + general.clickCoof
            + " | shown: " + string.Join(", ", Popups.Where(p => p.activeSelf).Select(p => p.name));
    }

    static GameObject Popup(string name)
    {
        GameObject popup = new GameObject(name);
        popup.SetActive(false);
        Popups.Add(popup);
        return popup;
    }

    /// <summary>
    /// Makes a root object with one fresh component of type T and returns the object, not the
    /// component.
    /// </summary>
    static GameObject Element<T>(string name) where T : Component, new()
    {
        GameObject element = new GameObject(name);
        element.AddComponent<T>();
        return element;
    }

    /// <summary>
    /// Without a parent the label stays a root object.
    /// </summary>
    static Text Label(string name, GameObject parent = null)
    {
        Text text = Element<Text>(name).GetComponent<Text>();
        text.transform.SetParent(parent?.transform);
        return text;
    }

    static SpriteRenderer Part(string name)
    {
        SpriteRenderer part = Element<SpriteRenderer>(name).GetComponent<SpriteRenderer>();
        part.transform.SetParent(Golem.transform);
        return part;
    }

    /// <summary>
    /// Each copy lives one second from its wake, the ParticleSystem's default duration.
    /// </summary>
    static GameObject Particles(string name)
    {
        GameObject particles = Element<ParticleSystem>(name);
        particles.AddComponent<ParticleScr>();
        return particles;
    }

    static GameObject Number(string name)
    {
        GameObject number = new GameObject(name);
        Fly fly = number.AddComponent<Fly>();
        fly.maxY = 5;
        fly.speed = 2;
        return number;
    }
}

/// <summary>The wheel's clip: while the wheel turns, each frame fires the clip's event,
/// AnimationState.SetState, with the next segment.</summary>
public class WheelClip : MonoBehaviour
{
    /// <summary>
    /// Handed out in turn: next++ % 4 yields 300, 500, 700, 1000, then 300 again; next is never
    /// reset, so a new spin resumes where the last stopped.
    /// </summary>
    static readonly int[] segments = { 300, 500, 700, 1000 };
    int next;

    void Update()
    {
        Animator animator = GetComponent<Animator>();
        // Feeds a segment only in frames where the Animator's IsPlaying bool is set and its speed
        // is above zero, so a stopped wheel gets none.
        if (animator.GetBool("IsPlaying") && animator.speed > 0)
        {
            GetComponent<AnimationState>().SetState(segments[next++ % segments.Length]);
        }
    }
}
