// The host's part: lists the scenes, boots the stand-in, loads MenuScene, then plays typed commands
// and prints a line with the game time whenever what the screen shows changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: play, wait S, mouse X Y, click, key K, hold left|right S";

    /// <summary>What the screen shows now, as last printed.</summary>
    public static string Screen { get; private set; }

    public static void Main(string[] args) {
        // A seed given as the first argument seeds UnityEngine.Random, so a run can be repeated. A
        // first argument that is not a whole number throws before anything starts.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start() {
        Engine.AddScene("MenuScene", Scenes.MenuScene);
        Engine.AddScene("GameScene", Scenes.GameScene);
        Engine.Boot("MenuScene");
        // This is cleared to null rather than "" so that the first Report prints even when the
        // screen starts blank.
        Screen = null;
        Report();
    }

    /// <summary>Plays one command: wait runs its seconds, hold its seconds, the others one frame.</summary>
    public static void Command(string line) {
        // An empty line gives no words, and FirstOrDefault then gives null, so it falls to the
        // usage line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0, x = 0, y = 0;
        switch (words.FirstOrDefault()) {
            // This only works while the menu's manager is live. Once it is gone, "play" falls to
            // the usage line.
            case "play" when words.Length == 1 && Scenes.Menu != null:
                Scenes.Menu.LoadGame();
                Run(1 / 60f);
                break;
            case "wait" when words.Length == 2 && Number(words[1], out seconds):
                Run(seconds);
                break;
            case "mouse" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                Input.mousePosition = new Vector3(x, y);
                Run(1 / 60f);
                break;
            case "click" when words.Length == 1:
                Input.PressKey(KeyCode.Mouse0);
                Run(1 / 60f);
                break;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key) && Enum.IsDefined(key) && key != KeyCode.None:
                Input.PressKey(key);
                Run(1 / 60f);
                break;
            // The axis stays at -1 or 1 for every frame of the hold.
            case "hold" when words.Length == 3 && words[1] is "left" or "right" && Number(words[2], out seconds):
                Input.SetAxis("Horizontal", words[1] == "left" ? -1 : 1);
                Run(seconds);
                // The axis is released afterwards, so later commands do not keep walking.
                Input.SetAxis("Horizontal", 0);
                break;
            default:
                Console.WriteLine($"can't do '{line}' here; {Usage}");
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" read the same under any locale. Negative numbers are refused,
    /// so the command falls to the usage line.
    /// </summary>
    static bool Number(string word, out float value) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0;

    static void Run(float seconds) {
        // Seconds become whole frames at 60 a second: 0.5 gives 30 frames, and 0.005 rounds to 0
        // and runs none.
        for (var frame = 0; frame < Math.Round(seconds * 60); frame++) {
            Engine.Frame();
            // The screen is checked after every frame, so each change prints with the game time it
            // happened at.
            Report();
        }
    }

    /// <summary>The texts whose panels show, the hearts left while they show, and the live microgame.</summary>
    static void Report() {
        var shown = new List<string>();
        if (Scenes.Menu != null) shown.Add($"Menu: the Play button ({Usage})");
        else {
            // Only texts that are non-empty and sit under an active panel count.
            shown.AddRange(new[] { Scenes.RoundText, Scenes.MainText, Scenes.StartOverText, Scenes.QuoteText }
                .Where(text => text.gameObject.activeInHierarchy && text.text != "").Select(text => text.text));
            // Hearts not showing the broken-heart sprite are counted, and only while the Health
            // container is active.
            if (Scenes.Health.activeInHierarchy) shown.Add($"hearts {Scenes.Hearts.Count(heart => heart.sprite != Scenes.BrokenHeart)}");
            shown.AddRange(Scenes.Microgames.Where(game => game.Value.activeInHierarchy).Select(game => $"live: {game.Key}"));
        }
        var screen = string.Join(" | ", shown);
        // An unchanged screen prints nothing, so a long wait gives one line per change.
        if (screen == Screen) return;
        Screen = screen;
        Console.WriteLine($"[{Time.time:F2}s] {(screen == "" ? "(blank)" : screen)}");
    }
}
