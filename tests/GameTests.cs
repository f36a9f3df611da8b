/*
 * Drives the game end to end through the Play helpers: each test writes or edits a save, launches
 * the scene, issues player commands, then checks the HP text, save fields, shown popups and the
 * captured console log. Start gives each test a fresh temporary save folder, while Launch reloads
 * from whatever that folder holds, so a test can quit and relaunch to check what was saved. The
 * tests share static state through Play and the scene, which is why parallel runs are disabled.
 * The classes group the checks by feature: launch, taps, winning, daily rewards, the spin wheel,
 * ads, offer walls and controls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LaunchTests
{
    [Fact]
    public void NewGameStartsFullWithTheTutorialAndIgnoresTaps()
    {
        // Start with no edit writes no save file, so the game begins from its own defaults.
        Start();
        Assert.Equal("1000000", HP);
        Assert.Equal(1, Game.save.golemState);
        Assert.True(Shown("ZeroTut"));
        // 86400 s is one day, both for the first delay and for the repeat.
        Assert.Contains("Notification 12 \"Get your Daily Reward\" scheduled in 86400 s, every 86400 s", Log);
        // The tutorial popup is still open here, so these three taps must leave the counter
        // untouched.
        Do("tap 3");
        Assert.Equal("1000000", HP);
    }

    [Fact]
    public void QuitAndFocusLossSaveForTheNextLaunch()
    {
        Returning();
        Do("tap 2");
        // Focus loss must save: Launch reloads from the same folder, so 999998 proves the two taps
        // were written.
        Engine.Send("OnApplicationFocus", false);
        Launch();
        Assert.Equal("999998", HP);
        Do("tap 3");
        Engine.Send("OnApplicationQuit");
        Launch();
        Assert.Equal("999995", HP);
    }

    /// <summary>
    /// Overwriting the save file with a serialized list of another type must make loading the scene
    /// throw instead of starting.
    /// </summary>
    [Fact]
    public void SaveHoldingAnotherTypeIsRefused()
    {
        Start();
        Write(new List<int> { 1 });
        Assert.Throws<SerializationException>(() => SceneManager.LoadScene(Scene.Build));
    }
}

public class TapTests
{
    [Fact]
    public void TapTakesOneAndShowsItsEffects()
    {
        Returning();
        Do("tap");
        Assert.Equal("999999", HP);
        Assert.True(Game.ProgressBar.GetComponent<Scrollbar>().value > 0);
        Assert.NotNull(GameObject.Find("NumbOne(Clone)"));
        Assert.NotNull(GameObject.Find("Stones(Clone)"));
        Assert.NotNull(GameObject.Find("breakPr(Clone)"));
        Assert.Equal("click", Get<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void TapsUnder50msApartAreDropped()
    {
        Returning();
        // Clicks are driven directly so their spacing can be controlled: 30 ms apart, the second
        // is dropped and only one is counted.
        Engine.Click(Scene.Golem);
        Engine.Step(0.03f);
        Engine.Click(Scene.Golem);
        Engine.Step(0.03f);
        Assert.Equal("999999", HP);
    }

    [Fact]
    public void StageFollowsTheHPAndPutsOnItsSprites()
    {
        // With 50001 left, one tap leaves 50000, and the test expects stage 10 and the matching
        // body sprite.
        Returning(save => save.clickNeed = 50001);
        Do("tap");
        Assert.Equal(10, Game.save.golemState);
        Assert.Equal("golem_6_state_10", Scene.Golem.GetComponent<GolemScr>().body.sprite.name);
    }

    [Fact]
    public void DebugKeyAStepsTheStage()
    {
        Returning();
        // Three A presses move the stage forward, and the left hand sprite must follow it.
        Do("key A", "key A", "key A");
        Assert.Equal("golem_hand_left_state_2", Scene.Golem.GetComponent<GolemScr>().leftHand.sprite.name);
    }
}

public class WinTests
{
    [Fact]
    public void LastTapWinsAndRefills()
    {
        // With 1 left, one tap reaches zero: the game wins, refills to 1000000 and returns to
        // stage 1.
        Returning(save => { save.clickNeed = 1; save.golemState = 10; });
        Do("tap");
        Assert.Equal(1000000, Game.save.clickNeed, 0);
        Assert.Equal(1, Game.save.golemState);
        Assert.NotNull(GameObject.Find("Flare(Clone)"));
        Assert.True(GameObject.Find("Canvas").GetComponent<Animator>().GetBool("HideUI"));
        Assert.True(Shown("WinAlert"));
        // While the win alert is up a tap is not counted, so the refilled value stays at exactly
        // 1000000.
        Do("tap");
        Assert.Equal(1000000, Game.save.clickNeed, 0);
    }
}

public class DailyRewardTests
{
    /// <summary>
    /// Cases: 47.5 hours after day 2 continues to day 3 with 600; 30 hours after day 14 starts over
    /// at day 1 with 500; 50 hours after day 2 is too long and also starts over at 500; 10 hours is
    /// too soon, so day 2 stays and nothing is paid.
    /// </summary>
    [Theory]
    [InlineData(2, 47.5, 3, 600)]
    [InlineData(14, 30, 1, 500)]
    [InlineData(2, 50, 1, 500)]
    [InlineData(2, 10, 2, 0)]
    public void LaunchContinuesResetsOrWaits(int lastDay, double hoursAway, int day, int reward)
    {
        Returning(save => { save.DayCounter = lastDay; save.lastTimeInGame = DateTime.Now.AddHours(-hoursAway); });
        Assert.Equal(day, Game.save.DayCounter);
        Assert.Equal(reward > 0, Shown("DailyAlert"));
        Assert.Equal(1000000 - reward, Game.save.clickNeed, 0);
        if (reward > 0)
        {
            // The icon for the reached day is indexed from zero and must have its first child
            // switched on.
            Assert.True(Scene.MainCamera.GetComponent<DailyReward_Src>().rewardIcons[day - 1].transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void FirstRewardWaitsUntilHPFallsBelow999950()
    {
        Start();
        // 50 taps leave exactly 999950, which is not below the limit, so no reward yet.
        Do("press Tutorials.StartGame", "tap 50");
        Assert.False(Shown("DailyAlert"));
        Do("tap 2");
        Assert.True(Shown("DailyAlert"));
        // Two more taps leave 999948; paying the 500 of day 1 brings it to 999448, under 999450.
        Assert.True(Game.save.clickNeed < 999450);
    }

    [Fact]
    public void GetRewardClosesRefreshesAndShowsAnInterstitial()
    {
        Returning(save => save.lastTimeInGame = DateTime.Now.AddHours(-30));
        Do("press DailyReward_Src.GetReward");
        Assert.False(Shown("DailyAlert"));
        Assert.Equal("999499", HP);
        Assert.Contains("AdMob interstitial shown", Log);
    }
}

public class SpinTests
{
    [Fact]
    public void SpinStopsOnThePrizeAndClaimTakesIt()
    {
        Returning();
        // Half a second gives the wheel time to stop before the prize is read.
        Do("open Spin", "press Spin_Src.StartSpin", "wait 0.5");
        Spin_Src spin = Get<Spin_Src>();
        int prize = spin.WinPrize;
        Assert.Contains(prize, new[] { 300, 500, 700, 1000 });
        Assert.Equal(2, Game.save.spinAv);
        Assert.Equal("FREE TRIES: 2", spin.tryes.GetComponent<Text>().text);
        Assert.True(Shown("AlertCongr"));
        Assert.Contains(prize.ToString(), spin.TextCongr.GetComponent<Text>().text);
        Do("press Spin_Src.Claim");
        // Claim takes only the prize, once, from the full 1000000.
        Assert.Equal(1000000 - prize, Game.save.clickNeed, 0);
        Assert.Contains("AdMob interstitial shown", Log);
    }

    [Fact]
    public void DoubleTakesTwiceThePrizeAfterTheVideo()
    {
        Returning();
        Do("press Spin_Src.StartSpin", "wait 0.5");
        int prize = Get<Spin_Src>().WinPrize;
        // The wait lets the video finish and report back before the double prize is checked.
        Do("press Spin_Src.Double", "wait 0.5");
        Assert.Contains("AdMob video shown", Log);
        Assert.Equal(1000000 - 2 * prize, Game.save.clickNeed, 0);
    }

    [Fact]
    public void NoTriesShowCountdownUntilThreeHoursPass()
    {
        // One hour after the last spin with no tries left, two hours remain of the three-hour
        // wait.
        Returning(save => { save.spinAv = 0; save.lastSpin = DateTime.Now.AddHours(-1); });
        Assert.True(Shown("Timer"));
        Do("press Spin_Src.StartSpin");
        Assert.True(Shown("spinToast"));
        Assert.Equal("New spins will be available in 2:00:00", Get<ToastManager>().spinToast.transform.GetChild(0).GetComponent<Text>().text);

        // Four hours later the wait is over, so the tries refill to 3 and the timer hides.
        Returning(save => { save.spinAv = 0; save.lastSpin = DateTime.Now.AddHours(-4); });
        Assert.Equal("FREE TRIES: 3", Get<Spin_Src>().tryes.GetComponent<Text>().text);
        Assert.False(Shown("Timer"));
    }

    [Fact]
    public void LastTryScheduleTheWheelReminder()
    {
        // Using the last try starts the three-hour wait: 10800 s is 3 hours.
        Returning(save => { save.spinAv = 1; save.lastSpin = DateTime.Now; });
        Do("press Spin_Src.StartSpin", "wait 0.5", "press Spin_Src.Claim");
        Assert.Contains("Notification 15 \"Try Your Lucj Wheel!\" scheduled in 10800 s", Log);
        Assert.True(Shown("Timer"));
    }

    [Fact]
    public void LoadingInterstitialMakesStartSpinWait()
    {
        Returning();
        // Offline, the interstitial cannot load, so StartSpin waits on the server popup and spends
        // no try.
        Do("offline", "press AdManager.ShowInterstitalAd", "press Spin_Src.StartSpin");
        Assert.True(Shown("waitServer"));
        Assert.Equal(3, Game.save.spinAv);
    }
}

public class AdTests
{
    [Fact]
    public void VideoEndOnEachNetworkPaysTheSpinRewardOnce()
    {
        Returning();
        AdManager ads = Get<AdManager>();
        // Each pass must reach the next network in this order, and each must log its video and pay
        // once.
        foreach (string network in new[] { "AdMob", "Vungle", "AdColony", "Fyber" })
        {
            float before = Game.save.clickNeed;
            Get<Spin_Src>().WinPrize = 100;
            ads.rewardforSpin = true;
            // The Vungle stub logs its own line and reports a completed view on a later frame,
            // hence the wait below.
            Assert.True(ads.ShowVideo());
            Do("wait 0.3");
            Assert.Contains(network + " video shown", Log);
            // A prize of 100 is paid doubled, 200, and rewardforSpin is cleared so a later video
            // pays nothing.
            Assert.Equal(before - 200, Game.save.clickNeed, 0);
            Assert.False(ads.rewardforSpin);
        }
    }

    [Fact]
    public void OfflineNetworksHaveNoVideo()
    {
        Returning();
        // Going offline before the relaunch means the SDKs load nothing, so every network reports
        // no video.
        Do("offline");
        Launch();
        for (int i = 0; i < 4; i++)
        {
            Assert.False(Get<AdManager>().ShowVideo());
        }
    }

    [Fact]
    public void BoostVideoTriplesTapsForFiveMinutes()
    {
        Returning();
        // The tap before the wait is at the normal rate, 1000000 to 999999; the tap after it
        // counts three, leaving 999996.
        Do("press UIManager.BoostVideo", "tap", "wait 0.2");
        Assert.True(Shown("startBoost"));
        Assert.Equal(3, Game.clickCoof);
        Do("tap");
        Assert.Equal("999996", HP);
        Assert.NotNull(GameObject.Find("NumbThree(Clone)"));

        // Four minutes after the boost is still inside five minutes, so the triple rate holds; six
        // minutes is past it and the rate drops back to 1.
        Returning(save => save.lastBoost = DateTime.Now.AddMinutes(-4));
        Assert.Equal(3, Game.clickCoof);
        Returning(save => save.lastBoost = DateTime.Now.AddMinutes(-6));
        Assert.Equal(1, Game.clickCoof);
    }

    [Fact]
    public void InterstitialShowsOrFallsBackToStartApp()
    {
        Returning();
        Do("press AdManager.ShowInterstitalAd");
        Assert.Contains("AdMob interstitial shown", Log);
        Assert.False(Get<AdManager>().needShowBanner);
        // With AdMob offline the interstitial falls back to StartApp.
        Do("offline", "press AdManager.ShowInterstitalAd");
        Assert.Contains("StartApp interstitial shown", Log);
    }

    [Fact]
    public void BannerLoadsOnceTheTutorialIsDone()
    {
        Returning();
        Assert.Contains("AdMob banner shown", Log);
        // A new game has the tutorial open, so even after a wait no AdMob banner is logged until
        // StartGame.
        Start();
        Do("wait 0.2");
        Assert.DoesNotContain("AdMob banner", Log);
        Do("press Tutorials.StartGame");
        Assert.Contains("AdMob banner shown", Log);
    }
}

public class OfferWallTests
{
    [Theory]
    [InlineData("ShowSonicOff", "supersonic")]
    [InlineData("ShowFyberOfferwall", "fyber")]
    [InlineData("ShowToro", "offertoro")]
    [InlineData("showMyOffer", "myoffers")]
    public void CreditsShowTheCongratulations(string method, string network)
    {
        Returning();
        switch (network)
        {
            // The credits are earned on the network's own stub first, so opening the wall finds
            // them waiting.
            case "supersonic": IronSource.Agent.Earn(40); break;
            case "fyber": FyberPlugin.VirtualCurrencyRequester.Earn(40); break;
            case "offertoro": SDKInit.Instance.Earn(40); break;
            default: MyOffersSDK.Earn(40); break;
        }
        Do("press AdManager." + method, "wait 0.3");
        Assert.True(Shown("CongrAlert"));
        Assert.Contains("40", Get<UIManager>().CongrText.text);
        // Each wall logs its own completion event under its network name.
        Assert.Contains(network + "_offers_completed", Log);
    }

    [Theory]
    [InlineData("ShowSonicOff")]
    [InlineData("ShowFyberOfferwall")]
    [InlineData("ShowToro")]
    [InlineData("showMyOffer")]
    public void OfflineWallShowsTheNoInternetToast(string method)
    {
        Returning();
        // Offline, the wall never opens and the no-internet toast is shown.
        Do("offline", "press AdManager." + method, "wait 0.3");
        Assert.True(Shown("errorToast"));
        Assert.DoesNotContain("offer wall opened", Log);
    }

    [Fact]
    public void OfferToroTotalIsAnnouncedOnce()
    {
        // The stored total of 100 is expected to stay at 100 after earning 50, and no
        // congratulations are shown.
        Returning(save => save.TotalToro = 100);
        SDKInit.Instance.Earn(50);
        Do("press AdManager.ShowToro", "wait 0.3");
        Assert.False(Shown("CongrAlert"));
        Assert.Equal(100, Game.save.TotalToro);
    }
}

public class ControlTests
{
    [Fact]
    public void BackClosesSettingsThenSpinThenAsksToQuit()
    {
        Returning();
        // Each Escape closes one window, Settings first and then Spin; only with none left does it
        // ask to quit.
        Do("open Settings", "open Spin", "key Escape");
        Assert.False(Shown("Settings"));
        Assert.True(Shown("Spin"));
        Do("key Escape");
        Assert.False(Shown("Spin"));
        Assert.False(Shown("QuitAlert"));
        Do("key Escape");
        Assert.True(Shown("QuitAlert"));
    }

    [Fact]
    public void SoundChoiceSnapsTogglesAndLasts()
    {
        Returning();
        SoundsManager sounds = Get<SoundsManager>();
        // A slide to 0.3 snaps to 0 and mutes; ChangeSound then turns the sound back on at 1.
        Do("slide 0.3");
        Assert.Equal(0, sounds.bar.value);
        Assert.True(sounds.clip.mute);
        Do("press SoundsManager.ChangeSound");
        Assert.Equal(1, sounds.bar.value);
        Assert.False(sounds.clip.mute);
        Do("slide 0.5", "press SoundsManager.ChangeSound");
        // The choice left after the last toggle, muted at 0, must survive a quit and relaunch, so
        // a tap plays no sound.
        Engine.Send("OnApplicationQuit");
        Launch();
        Assert.Equal(0, Get<SoundsManager>().bar.value);
        Assert.True(Get<SoundsManager>().clip.mute);
        Do("tap");
        Assert.Null(Get<AudioSource>().lastPlayed);
    }

    [Fact]
    public void TutorialStepsLightTheirElementsAndStartGameRestores()
    {
        Start();
        Tutorials tutorials = Get<Tutorials>();
        // The blackout color of the tutorial dims every element not being shown.
        Color dark = tutorials.blackoutCOlor;
        Color Tint(int i) => tutorials.elementsImage[i].GetComponent<Image>().color;
        Assert.Equal(dark, Tint(4));
        Do("press Tutorials.showFirstTut");
        Assert.Equal(Color.white, tutorials.elementsSprite[1].GetComponent<SpriteRenderer>().color);
        Do("press Tutorials.ShowSecondTut");
        Assert.Equal(Color.white, Tint(7));
        // The second step also tints the first text element with this warm color.
        Assert.Equal(new Color32(255, 196, 118, 255), tutorials.elementsText[0].GetComponent<Text>().color);
        Do("press Tutorials.ShowThirdTut");
        Assert.Equal(dark, Tint(7));
        Assert.Equal(Color.white, Tint(0));
        Do("press Tutorials.ShowFourthTut");
        Assert.Equal(Color.white, Tint(5));
        Do("press Tutorials.ShowFifthTut");
        Assert.Equal(dark, Tint(5));
        Assert.Equal(Color.white, Tint(12));
        Assert.True(Shown("FifthTut"));
        // StartGame closes the last step, restores every element to white and counts taps again,
        // so one tap gives 999999.
        Do("press Tutorials.StartGame", "tap");
        Assert.False(Shown("FifthTut"));
        Assert.Equal(Color.white, Tint(4));
        Assert.Equal(Color.white, tutorials.elementsText[1].GetComponent<Text>().color);
        Assert.False(Game.save.firstStart);
        Assert.Equal("999999", HP);
    }

    [Fact]
    public void ToastHidesItselfAfterThreeSeconds()
    {
        Returning();
        // At 2.6 s the toast is still up; by 3.1 s it has hidden itself.
        Do("press ToastManager.ShowSorry", "wait 2.6");
        Assert.True(Shown("sorryOf"));
        Do("wait 0.5");
        Assert.False(Shown("sorryOf"));
    }

    [Fact]
    public void EffectsRiseAndDieAndTheBackgroundFills()
    {
        Returning();
        // The background is scaled to fill the screen as soon as the game loads.
        Assert.Equal(new Vector3(0.5625f, 0.5f, 0), GameObject.Find("Background").transform.localScale);
        Do("tap");
        GameObject number = GameObject.Find("NumbOne(Clone)");
        float y = number.transform.position.y;
        Do("wait 0.2");
        // The floating number moves upward over time.
        Assert.True(number.transform.position.y > y);
        Do("wait 1.5");
        // The stones are gone by 1.7 s, while the number lasts until somewhere before 4.7 s.
        Assert.Null(GameObject.Find("Stones(Clone)"));
        Do("wait 3");
        Assert.Null(GameObject.Find("NumbOne(Clone)"));
    }
}
