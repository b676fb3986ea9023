/*
 * End-to-end tests that play the example host by sending its commands through Program.Command and
 * reading Program.Screen and the console. The console goes to a per-test writer so that the ♪
 * lines printed for played clips can be counted. WaitFor advances the game until a text appears,
 * and StartRound reseeds Random until the first microgame is the one a test scripts input for.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game played through the example host's own scenes and commands.</summary>
public class GameTests
{
    readonly StringWriter output = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test reads only its own output.
    /// </summary>
    public GameTests() => Console.SetOut(output);

    static GameManager Game => GameManager.Instance;

    static void Play(params string[] commands) => Array.ForEach(commands, Program.Command);

    static void WaitFor(string text) {
        // Gives up after 3600 waits, so a text that never appears fails the test instead of
        // hanging the run.
        for (var frame = 0; !Program.Screen.Contains(text); frame++) {
            Assert.True(frame < 60 * 60, $"the screen never showed '{text}'");
            Play("wait 0.02");
        }
    }

    /// <summary>Starts sessions until the first round's microgame is the one asked for, and lets it go live.</summary>
    static void StartRound(string microgame) {
        // Seeds 0 to 49 are tried in order, and each one restarts from the menu until the live
        // microgame matches.
        for (var seed = 0; !Program.Screen.Contains($"live: {microgame}"); seed++) {
            Assert.True(seed < 50, $"no session started with {microgame}");
            UnityEngine.Random.InitState(seed);
            Program.Start();
            Play("play");
            WaitFor("live:");
        }
    }

    [Fact]
    public void PlayLoadsTheGameAndShowsRoundOneWithItsInstructions() {
        Program.Start();
        Play("fly");
        Assert.StartsWith("Menu", Program.Screen);
        Play("play");
        WaitFor("Round");
        Assert.Matches(@"^Round 1 \| (Pop the bubbles!|Find the light!|Shed it all!)$", Program.Screen);
        Assert.False(Cursor.visible);
        Assert.Contains("can't do 'fly' here", output.ToString());
        Assert.Contains("♪ next game", output.ToString());
    }

    [Fact]
    public void AnIdleRoundFailsWhenABubbleReachesGandhiAndBreaksTheFirstHeart() {
        StartRound("Meditation");
        WaitFor("Aww Man :(");
        Assert.Equal("Aww Man :( | hearts 3", Program.Screen);
        Assert.Equal(3, Game.lives);
        Assert.Equal(Scenes.BrokenHeart, Scenes.Hearts[0].sprite);
        // The newline makes this match the aww clip exactly, not any longer name that starts with
        // it.
        Assert.Contains("♪ aww\n", output.ToString());
        Assert.Equal(3, Regex.Matches(output.ToString(), "♪ clock tick").Count);
    }

    [Fact]
    public void PoppingEveryBubbleWinsMeditation() {
        StartRound("Meditation");
        // These are screen pixels: with the stub camera's orthographicSize of 5, one pixel is 1/60
        // of a unit, so (240, 480) lies (-6, 3) from the camera.
        Play("mouse 240 480", "click", "mouse 600 540", "click", "mouse 960 480", "click");
        WaitFor("Good Job!");
        Assert.Equal(4, Game.lives);
    }

    [Fact]
    public void WalkingAndJumpingToTheGoalsWinsTheCaveWithNoJumpInTheAir() {
        StartRound("The Cave");
        Play("hold right 2.2", "key Space", "wait 0.1");
        var rising = Scenes.CavePlayer.velocity.y;
        Play("key Space");
        // The second Space comes while the player is airborne, so only gravity has acted on the
        // rise since the first.
        Assert.True(Scenes.CavePlayer.velocity.y < rising);
        WaitFor("Good Job!");
        Assert.Equal(4, Game.lives);
        Assert.False(Scenes.CavePlayer.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void SweepingThePiecesUntilEachShedsWinsShedding() {
        StartRound("Shedding");
        for (var sweep = 0; sweep < 12; sweep++) Play("mouse 600 300", "mouse 600 480");
        WaitFor("Good Job!");
        Assert.Equal(4, Game.lives);
        Assert.Equal(3, Regex.Matches(output.ToString(), "♪ shed").Count);
        Assert.Single(Regex.Matches(output.ToString(), "♪ complete"));
    }

    [Fact]
    public void SpeedRisesByATenthAfterTheThirdRound() {
        Program.Start();
        Play("play");
        WaitFor("Speed Up!");
        Assert.Equal(3, Game.round);
        WaitFor("Round 4");
        Assert.Equal(1.1f, Game.Speed, 0.0001f);
    }

    [Fact]
    public void TheLastLostLifeShowsTheRoundReachedAndRStartsANewSession() {
        Program.Start();
        Play("play");
        WaitFor("Press R to Restart!");
        // No input is given, so the session ends once the four lives are gone, and the screen
        // names round 4.
        Assert.Equal("Congratulations! You made it to | Round 4 | Press R to Restart!", Program.Screen);
        Play("key R");
        WaitFor("Round");
        Assert.StartsWith("Round 1 |", Program.Screen);
        Assert.Equal(4, Game.lives);
    }
}
