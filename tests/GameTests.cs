/*
 * Each test points PlayerPrefs at a fresh temp file, seeds the saved fuel and best score, builds a
 * Host and drives it with the host's commands, then checks the returned screen text or
 * MainScript's fields. The Host is kept in a field, so later Play calls without prefs continue the
 * same run. Some tests set signal colours directly between commands to make a red or green light
 * certain.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Each test builds the scene as the host does and plays it by the host's commands.
public class GameTests
{
    Host host;

    public GameTests()
    {
        // xUnit makes a new instance for each test, so every test gets its own prefs file, and
        // saved fuel, best or life_double never leak between tests.
        PlayerPrefs.path = Path.GetTempFileName();
    }

    string Play(int fuel, int best, params string[] commands)
    {
        // The prefs are written before the Host is built, because the scene reads them while it
        // starts: fuel 3 and best 7 show on the first screen.
        PlayerPrefs.SetInt("player_fuelCount", fuel);
        PlayerPrefs.SetInt("score_value", best);
        host = new Host();
        return Play(commands);
    }

    /// <summary>
    /// Returns the screen after the last command, or the current screen when no commands are given.
    /// </summary>
    string Play(params string[] commands)
    {
        string screen = host.Screen();
        foreach (var command in commands)
            screen = host.Do(command);
        return screen;
    }

    [Fact]
    public void StartShowsAFreshRunWithTheSavedBestAndFuel()
    {
        string screen = Play(3, 7);
        Assert.StartsWith("Score      : 0 | Distance : 0m | Best Score : 7 | Fuel : 3\n", screen);
        Assert.Contains("left : stopped at 0 deg", screen);
        Assert.Contains("right: stopped at 0 deg", screen);
        Assert.Contains("\npanels: \n", screen);
    }

    [Fact]
    public void ALiftedLaneMovesAndAHeldLaneStops()
    {
        string screen = Play(0, 0, "up left", "wait 1");
        Assert.Contains("Distance : 8m", screen);
        Assert.Contains("left : moving at 100 deg", screen);
        Assert.Contains("right: stopped at 0 deg", screen);
        Assert.Contains("left : stopped at 100 deg", Play("down left"));
    }

    [Fact]
    public void HoldingALaneCrashesItUnlessLiftedWithinAThirdOfASecond()
    {
        // Lifting after 0.25 s (15 frames) keeps the lane moving, while holding for 0.35 s (21
        // frames) crashes it, so the limit lies between those frame counts.
        Assert.Contains("left : moving", Play(0, 0, "up left", "down left", "wait 0.25", "up left", "wait 1"));
        string screen = Play("down left", "wait 0.35");
        Assert.Contains("crash 1", screen);
        Assert.False(host.ui.bg_Sound.GetComponent<AudioSource>().isPlaying);
        Assert.True(host.ui.crash_Sound.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("\npanels: \n", screen);
        // The retry panel is not there on the crash frame itself; it shows only after a further
        // wait.
        Assert.Contains("\npanels: retry: Crashed!!!\n", Play("wait 1"));
    }

    [Fact]
    public void PowerUpsShowByDistanceAndNosResetsThemAt500m()
    {
        Assert.Contains("power-ups: allgreen\n", Play(0, 0, "up left", "wait 12.6"));
        string screen = Play("pickup allgreen");
        Assert.Contains("signals green green", screen);
        Assert.DoesNotContain("red", screen);
        Assert.Contains("loader: shown", Play("wait 1"));
        Assert.Contains("power-ups: fuel\n", Play("wait 24"));
        screen = Play("pickup fuel");
        Assert.Contains("Fuel : 1", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("player_fuelCount"));
        Assert.Contains("that power-up is not there", Play("pickup fuel"));
        Assert.Contains("power-ups: nos\n", Play("wait 12.5"));
        float angle = host.main.leftTraffic.transform.eulerAngles.x;
        Play("pickup nos", "wait 1");
        // Adding 360 and taking % 360 undoes the wraparound of Rotate, which keeps x within 360; a
        // boosted second turns 150 degrees, against the 100 of a normal second.
        Assert.Equal(150, (host.main.leftTraffic.transform.eulerAngles.x - angle + 360) % 360, 0.1);
        Assert.Contains("power-ups: \n", Play("wait 11.5"));
        Assert.Equal(500, host.main.double_Num);
        Assert.Contains("power-ups: allgreen\n", Play("down left", "wait 1.5", "click retry", "up left", "wait 12.6"));
    }

    [Fact]
    public void AFuelCanBelowTheSavedCountKeepsTheSavedCount()
    {
        // After 37.6 s the fuel can is out; picking it up with 3 cans saved leaves 3 in both the
        // field and the prefs.
        Play(3, 0, "up left", "wait 37.6", "pickup fuel");
        Assert.Equal(3, host.main.player_fuelCount);
        Assert.Equal(3, PlayerPrefs.GetInt("player_fuelCount"));
    }

    [Fact]
    public void TheFuelButtonIsEnabledOnlyWithEnoughCans()
    {
        Assert.Contains("fuel button: enabled \"Fuel Can X 1\"", Play(1, 0));
        Assert.Contains("fuel button: disabled", Play(0, 0));
    }

    [Fact]
    public void TheBackKeyFreezesBothLanesAndOpensTheExitPanel()
    {
        string screen = Play(0, 0, "up left", "up right", "key escape", "wait 1");
        Assert.Contains("Distance : 0m", screen);
        Assert.Contains("left : stopped", screen);
        Assert.Contains("right: stopped", screen);
        Assert.Contains("\npanels: exit\n", screen);
    }

    [Fact]
    public void RetryStartsAFreshRun()
    {
        Assert.Equal("retry is not shown", Play(0, 0, "click retry"));
        string screen = Play("up left", "wait 12.6", "pickup allgreen", "down left", "wait 1.5", "click retry");
        Assert.StartsWith("Score      : 0 | Distance : 0m", screen);
        Assert.Contains("crash 0", screen);
        Assert.Contains("\npanels: \n", screen);
        Assert.Contains("power-ups: allgreen\n", Play("up left", "wait 12.6"));
    }

    [Fact]
    public void PowerUpRandomGivesZeroToSeven()
    {
        Play(0, 0);
        // Fifty draws, because the random source is unseeded and the range must hold on every
        // draw.
        for (int i = 0; i < 50; i++)
        {
            host.main.powerUp_Random();
            Assert.InRange(host.main.powerUpNum, 0, 7);
        }
    }

    /// <summary>
    /// Colours every light of a signal, though the host sends triggers to the first light only.
    /// </summary>
    void Colour(GameObject[] signal, Color colour)
    {
        foreach (var light in signal)
            light.GetComponent<Renderer>().material.color = colour;
    }

    [Fact]
    public void StoppingAtRedTurnsTheSignalsGreenAndPassingScores()
    {
        Play(0, 0, "up left");
        Colour(host.main.leftFirstSignal, Color.red);
        Assert.Contains("tap shown", Play("reach left first"));
        // Holding at red for 1.05 s does not crash the lane; instead both signals turn green.
        string screen = Play("down left", "wait 1.05");
        Assert.Contains("left : stopped at 0 deg, crash 0, tap shown, police hidden 0, signals green green", screen);
        screen = Play("up left", "pass left first");
        Assert.StartsWith("Score      : 1 |", screen);
        Assert.Contains("left : moving at 0 deg, crash 0, tap hidden", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("score_value"));
        // Passing a green signal re-rolls the left first signal's list, which then holds 16
        // numbers.
        Assert.Equal(16, host.main.randomfirstleftNumbers.Count);
    }

    [Fact]
    public void HoldingOnAfterTheSignalsTurnedGreenCrashes()
    {
        Play(0, 0, "up left", "up right");
        Colour(host.main.leftFirstSignal, Color.red);
        Colour(host.main.rightSecondSignal, Color.red);
        Play("reach left first", "reach right second", "down left", "down right", "wait 1.5");
        Assert.Equal(1, host.main.leftCrash.GetInteger("leftInt"));
        Assert.Equal(1, host.main.rightCrash.GetInteger("rightInt"));
        Assert.Contains("\npanels: retry: Crashed!!!\n", Play("wait 1"));
    }

    [Fact]
    public void RunningARedBringsThePolice()
    {
        Play(0, 0, "up left");
        Colour(host.main.leftSecondSignal, Color.red);
        string screen = Play("reach left second", "pass left second");
        Assert.Contains("tap hidden, police shown 1", screen);
        Assert.StartsWith("Score      : 0 |", screen);
        Assert.Contains("\npanels: retry: Busted!!!\n", Play("wait 1"));
    }

    [Fact]
    public void HoldingAtGreenCrashesAndPassingGreenScoresBelowTheBest()
    {
        Play(0, 5, "up left");
        Colour(host.main.leftFirstSignal, Color.green);
        Assert.StartsWith("Score      : 1 |", Play("reach left first", "pass left first"));
        Assert.Equal(5, PlayerPrefs.GetInt("score_value"));
        Colour(host.main.leftSecondSignal, Color.green);
        Assert.Contains("crash 1", Play("reach left second", "down left", "wait 0.35"));
    }

    [Fact]
    public void EachRightSignalKeepsItsOwnPick()
    {
        Play(0, 0);
        // Captured so the loop can check that re-rolling the second right signal never changes the
        // first one's pick.
        int first = host.main.ranFirstrightCount;
        for (int i = 0; i < 20; i++)
        {
            host.main.secondright_random_numbers();
            bool red = host.main.rightSecondSignal[0].GetComponent<Renderer>().material.color == Color.red;
            // The second right signal is red exactly when its count is 0, 3, 5 or 7.
            Assert.Equal(red, host.main.ranSecondrightCount is 0 or 3 or 5 or 7);
            Assert.Equal(first, host.main.ranFirstrightCount);
        }
    }

    [Fact]
    public void AFuelContinueSpendsTheCostAndDoublesIt()
    {
        string screen = Play(2, 0, "up left", "wait 1", "down left", "wait 1.5");
        Assert.Contains("fuel button: enabled \"Fuel Can X 1\"", screen);
        screen = Play("click fuel");
        // The fuel continue spends one can (2 becomes 1), keeps the 8 m distance and resets the
        // lane to 0 degrees with no crash.
        Assert.StartsWith("Score      : 0 | Distance : 8m | Best Score : 0 | Fuel : 1\n", screen);
        Assert.Contains("left : stopped at 0 deg, crash 0", screen);
        Assert.Contains("\npanels: \n", screen);
        Assert.Contains("fuel button: disabled", Play("wait 0.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("player_fuelCount"));
        // The cost doubles to 2 after the continue, so with 1 can left the button is disabled, and
        // a later crash cannot be continued with fuel.
        Assert.Equal(2, PlayerPrefs.GetInt("life_double"));
        Assert.Equal("the fuel button is disabled", Play("up left", "down left", "wait 1.5", "click fuel"));
    }

    [Fact]
    public void AVideoContinuesOnceAndThenTheRunIsOver()
    {
        string screen = Play(0, 3, "up left", "down left", "wait 1.5", "click video");
        Assert.Contains("\npanels: \n", screen);
        Assert.Contains("video button: disabled", screen);
        screen = Play("up left", "down left", "wait 1.5");
        // After the one video continue is used, the next crash opens the game-over page with the
        // saved best of 3 instead of the retry panel.
        Assert.Contains("\npanels: game over: GameOver!!! Best Score: 3 Current Score: 0\n", screen);
        Assert.Contains("video button: enabled", Play("click retry"));
    }
}
