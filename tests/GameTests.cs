/*
 * Drives the game through Play: each test feeds input lines to Play.Hold, where each frame stands
 * for 0.1 s, then checks the text of Play.Screen and the captured console, where the stub sounds
 * print their lines. The constructor captures the console and loads build index 0 again, so each
 * test starts from a newly built level.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the scene and the input are static.
public class GameTests
{
    private StringWriter output = new StringWriter();

    public GameTests()
    {
        // Every Console.WriteLine from here on lands in output, including the "sound:" lines that
        // AudioSource.Play and Stop print.
        Console.SetOut(output);
        Play.quit = false; // also sets up Play
        SceneManager.LoadScene(0);
    }

    [Fact]
    public void PlayerMoves()
    {
        Play.Hold("1 0.5 1");
        Assert.Contains("Player (0.20, 0.10)", Play.Screen());
    }

    [Fact]
    public void StarsAreCountedAndTheThirdWins()
    {
        // If each frame moves 0.2 as PlayerMoves checks, the sixth frame puts the player at x 1.2,
        // 0.8 from the star at (2, 0), which is under the two radii of 0.5 added together.
        Play.Hold("1 0 6");
        Assert.Contains("Stars: 1", Play.Screen());
        Assert.Equal(2, GameObject.all.Count(o => o.CompareTag("Pickup") && o.activeSelf));
        Assert.Contains("sound: pickup plays", output.ToString());
        Play.Hold("1 0 14");
        Play.Hold("0 1 6");
        Assert.Contains("Stars: 3 | Health:3 | You win!", Play.Screen());
        Assert.Contains("sound: background stops\nsound: win chime plays", output.ToString());
    }

    [Fact]
    public void RockHurtsDownToZeroAndLoses()
    {
        Play.Hold("0 -1 6");
        // Health starts at 3 and Level sets the mask to 120 wide, so one hit leaves 120 × 2 / 3 =
        // 80.
        Assert.Contains("Health:2 | Collect three stars! | bar 80 |", Play.Screen());
        Assert.Contains("sound: hurt plays", output.ToString());
        // Moving away first is needed: Frame sends OnTriggerEnter2D only for pairs that were not
        // touching on the frame before.
        Play.Hold("0 1 6");
        Play.Hold("0 -1 6");
        // The bar scales from the width it had at start.
        Assert.Contains("bar 40 |", Play.Screen());
        Play.Hold("0 1 6");
        Play.Hold("0 -1 6");
        Play.Hold("0 1 6");
        Play.Hold("0 -1 6");
        Assert.Contains("Health:0 | You lose! | bar 0 |", Play.Screen());
    }

    [Fact]
    public void TimeOutWithOneStarLoses()
    {
        Play.Hold("1 0 6");
        // 6 + 124 frames are 13 seconds of play.
        Play.Hold("0 0 124");
        Assert.Contains("Time Remaining:00:00 | Stars: 1 | Health:3 | bar", Play.Screen());
        Play.Hold("0 0 20");
        Assert.Contains("Time Remaining:00:00 | Stars: 1 | Health:3 | You lose!", Play.Screen());
        // The chime must have played once across all those frames, not once per frame.
        Assert.Single(Regex.Matches(output.ToString(), "sound: lose chime plays"));
    }

    [Fact]
    public void IntroShowsForTwoSeconds()
    {
        // 19 frames are 1.9 s and 21 frames are 2.1 s, on either side of the two seconds.
        Play.Hold("0 0 19");
        Assert.Contains("Collect three stars!", Play.Screen());
        Play.Hold("0 0 2");
        Assert.DoesNotContain("Collect three stars!", Play.Screen());
    }

    [Fact]
    public void QLoadsTheLevelAnewAndEscapeQuits()
    {
        Play.Hold("1 0 6");
        // The key is down only on the first frame of the line, and KeyCode.Q matches it through
        // its lower-case name "q".
        Play.Hold("0 0 1 q");
        Assert.Contains("Stars: 0", Play.Screen());
        Play.Hold("0 0 1 escape");
        Assert.True(Play.quit);
    }

    [Fact]
    public void TongueTurnsBackAtEachMarker()
    {
        Play.Hold("0 0 21");
        Assert.Contains("Tongue (2.32, 3.00)", Play.Screen());
        Play.Hold("0 0 19");
        Assert.Contains("Tongue (-2.35, 3.00)", Play.Screen());
    }

    [Fact]
    public void TimerAloneCountsDownAndLoses()
    {
        // The new object joins GameObject.all, so Play.Frame starts this Timer and updates it
        // beside the loaded level.
        Timer timer = new GameObject("timer").AddComponent<Timer>();
        timer.timerText = timer.gameObject.AddComponent<TextMeshProUGUI>();
        timer.loseTextObject = new GameObject("You lose!");
        timer.timeRemaining = 75.5f;
        Play.Frame();
        // 75.5 s reads as 01:15, that is 1 minute and 15 seconds, with the half second dropped.
        Assert.Equal("Time Remaining:01:15", timer.timerText.text);
        timer.loseTextObject.SetActive(false);
        // This is under one 0.1 s frame, so the text reaches 00:00 on the next frame and the lose
        // text shows one frame later.
        timer.timeRemaining = 0.05f;
        Play.Frame();
        Assert.Equal("Time Remaining:00:00", timer.timerText.text);
        Play.Frame();
        Assert.True(timer.loseTextObject.activeSelf);
    }
}
