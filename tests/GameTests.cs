using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string Open(string scene, int opl = 0)
    {
        Host.Start();
        PlayerPrefs.SetInt("opl", opl);
        GameManager.Instance.Mode = 0;
        GameManager.Instance.Controls = 0;
        Application.LoadLevel(scene);
        // The wait of 0 runs just the one frame that builds the pending scene and runs its Start.
        return Host.Line("wait 0");
    }

    static StringWriter Capture()
    {
        var output = new StringWriter();
        // Not restored afterwards, so it keeps collecting output until another Capture replaces
        // it.
        Console.SetOut(output);
        return output;
    }

    [Fact]
    public void SplashOpensMainMenuAfterThreeSeconds()
    {
        Host.Start();
        // 2.9 seconds is 145 frames, still short of three seconds. The next five frames cross it,
        // and the loop in Line runs on to build MainMenu.
        Assert.StartsWith("Splash", Host.Line("wait 2.9"));
        Assert.StartsWith("MainMenu", Host.Line("wait 0.1"));
    }

    [Fact]
    public void MainMenuPlaysOpensStorePagesAndQuits()
    {
        var output = Capture();
        Open("MainMenu");
        Host.Line("RateUs");
        Host.Line("MoreFun");
        Assert.Matches("Opening .*details.*\n.*Opening .*developer", output.ToString());
        Host.Line("Exit");
        // Exit and Escape each set Engine.quit. Host.Line ignores the flag, so PlayBtn still runs
        // afterwards.
        Assert.True(Engine.quit);
        Engine.quit = false;
        Host.Line("key Escape");
        Assert.True(Engine.quit);
        Assert.StartsWith("ModeSelection", Host.Line("PlayBtn"));
    }

    [Theory]
    [InlineData("DayMode", ": PopUp Directional Light Truck; sky WispySkybox, ambient (1,")]
    [InlineData("RainyDayMode", ": Rain PopUp Directional Light Truck; sky WispySkybox, ambient (1,")]
    [InlineData("NightMode", ": PopUp Truck; sky SkyEarlyDusk, ambient (0.25,")]
    [InlineData("RainyNightMode", ": Rain PopUp Truck; sky SkyEarlyDusk, ambient (0.25,")]
    [InlineData("NoMode", ": PopUp Directional Light Truck; sky LevelSky, ambient (0.5,")]
    public void ModeSetsTheLevelsLighting(string mode, string lighting)
    {
        Open("ModeSelection", 1);
        // No object answers NoMode, so the scene stays on ModeSelection. The Mode kept in
        // GameManager then decides how Level2 is lit.
        Assert.StartsWith(mode == "NoMode" ? "ModeSelection" : "LevelsScene", Host.Line(mode));
        Application.LoadLevel("Level2");
        Assert.Contains(lighting, Host.Line("wait 0"));
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsAndGoesBack()
    {
        var output = Capture();
        // With opl 2, Level1 to Level3 are unlocked, and Level4's locked button does nothing.
        Assert.EndsWith("unlocked: Level1 Level2 Level3", Open("LevelsScene", 2));
        Assert.StartsWith("LevelsScene", Host.Line("Level4"));
        Assert.StartsWith("Level3:", Host.Line("Level3"));
        Open("LevelsScene");
        Assert.StartsWith("MainMenu", Host.Line("key Escape"));
        Open("LevelsScene");
        Assert.StartsWith("MainMenu", Host.Line("Back"));
        Assert.Contains("Unity ad shown", output.ToString());
    }

    [Theory]
    [InlineData("OKBtn")]
    [InlineData("OK2Btn")]
    public void LevelStartsFrozenUntilOkAndFailsWhenTimeRunsOut(string ok)
    {
        Assert.Contains("time 0, volume 0, opl 0; showing: PopUp", Open("Level2"));
        // The level opens at time scale 0 and the timer starts disabled, so it still reads 120
        // after a second.
        Assert.EndsWith("timer 120", Host.Line("wait 1"));
        Assert.Contains("time 1, volume 1", Host.Line(ok));
        // After OK, 119 seconds is 5950 frames of 0.02 s, leaving about one second; the next 50
        // frames empty the timer.
        Assert.DoesNotContain("LevelFailPanel", Host.Line("wait 119"));
        Assert.Contains("time 0, volume 0, opl 0; showing: LevelFailPanel", Host.Line("wait 1"));
    }

    [Fact]
    public void ControlsSetTheSteeringEvenWhilePaused()
    {
        Open("Level2");
        Host.Line("PauseBtn");
        Assert.Contains("steering tilt", Host.Line("TiltControl"));
        Assert.Contains("steering wheel", Host.Line("SteeringControl"));
        Assert.Contains("steering buttons", Host.Line("ButtonsControl"));
    }

    [Fact]
    public void PauseFreezesAndResumeUnfreezes()
    {
        Open("Level2");
        Host.Line("OKBtn");
        Assert.Contains("time 0, volume 0, opl 0; showing: PausePanel", Host.Line("PauseBtn"));
        Assert.Contains("time 1, volume 1, opl 0; showing: Directional Light", Host.Line("ResumeBtn"));
    }

    [Theory]
    [InlineData(5, 3, 5)]
    [InlineData(3, 5, 5)]
    [InlineData(20, 3, 3)]
    public void LevelCompletesAfterTwoSecondsAndSavesProgressOnceOnlyRising(int level, int opl, int saved)
    {
        // Each row gives the level, the saved opl before, and the opl expected after. Finishing
        // Level5 raises 3 to 5, Level3 leaves 5 alone, and Level20 leaves 3 as it was.
        Open("Level" + level, opl);
        Host.Line("OKBtn");
        Host.Line("hit StopingPoint");
        Assert.Contains($"time 1, volume 1, opl {opl}; showing: Directional Light", Host.Line("wait 1.9"));
        Assert.Contains($"time 0, volume 0, opl {saved}; showing: LevelCompPanel", Host.Line("wait 0.1"));
        // With opl cleared, finishing again must not save again.
        PlayerPrefs.SetInt("opl", 0);
        Host.Line("ResumeBtn");
        Host.Line("hit StopingPoint");
        Assert.Contains("time 0, volume 0, opl 0; showing: LevelCompPanel", Host.Line("wait 2"));
    }

    [Fact]
    public void TerrainFailsAtOnceAndWrongAfterFourUnpausedSeconds()
    {
        Open("Level2");
        Assert.Contains("showing: LevelFailPanel", Host.Line("hit Terrain"));
        Open("Level2");
        Host.Line("OKBtn");
        Assert.Contains("showing: Directional Light Truck Warning;", Host.Line("hit Wrong"));
        // Two running seconds, then five paused ones that do not count. After that, 1.9 more
        // seconds still fail nothing, and the last 0.1 completes four unpaused seconds.
        Host.Line("wait 2");
        Host.Line("PauseBtn");
        Host.Line("wait 5");
        Assert.DoesNotContain("LevelFailPanel", Host.Line("ResumeBtn"));
        Assert.DoesNotContain("LevelFailPanel", Host.Line("wait 1.9"));
        Assert.Contains("showing: LevelFailPanel", Host.Line("wait 0.1"));
    }

    [Fact]
    public void Level1HandsOverFromTheDummyTruckAndCompletes()
    {
        Assert.Contains("showing: PopUp Directional Light DummyTruck; ", Open("Level1"));
        Host.Line("OKBtn");
        Host.Line("hit TruckPoint");
        // One second after TruckPoint, Truck is showing, the camera follows it, and the dummy
        // trailer is gone.
        var status = Host.Line("wait 1");
        Assert.Contains("showing: Directional Light Truck;", status);
        Assert.Contains("camera on Truck, Truck at (40, 0, 120)", status);
        Assert.Null(GameObject.FindWithTag("DummyTrailer"));
        Assert.Contains("opl 1; showing: LevelCompPanel", Host.Line("wait 2"));
    }

    [Fact]
    public void NextAndReplayRotateInterstitials()
    {
        GamePlayButtons.Counter_Ad = 0;
        // Turns alternate NextBtn and ReplayBtn. Each entry is how that turn's output must begin,
        // and turn 3 has no Unity ad ready.
        var ads = new[] { "Unity ad", "AdMob", "Chartboost interstitial cached", "AdMob", "AdMob", "Chartboost interstitial shown" };
        for (var turn = 0; turn < ads.Length; turn++)
        {
            Open("Level2");
            Advertisement.ready = turn != 3;
            var output = Capture();
            Assert.StartsWith("LevelsScene", Host.Line(turn % 2 == 0 ? "NextBtn" : "ReplayBtn"));
            Assert.StartsWith(ads[turn], output.ToString());
        }
        // Reset because Advertisement.ready is static and other tests expect a Unity ad.
        Advertisement.ready = true;
    }

    [Fact]
    public void MainMenuButtonOpensMainMenuUnfrozenWithUnityAd()
    {
        Open("Level2");
        var output = Capture();
        // Leaving a level by MainMenuBtn gives a menu status with time and volume back at 1.
        Assert.StartsWith("MainMenu: time 1, volume 1", Host.Line("MainMenuBtn"));
        Assert.StartsWith("Unity ad", output.ToString());
    }
}
