// The host's scenes: MenuScene and GameScene built from the game's own classes with their
// serialized values, as a scene load sets them, with blank sprites and silent clips.
// The screen is 1200 x 600 pixels, 60 pixels a world unit, with the world's (0, 0) at (600, 300).
using System.Collections.Generic;
using Microgames.Meditation;
using Microgames.TheCave;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static MenuManager Menu;
    public static TMP_Text MainText, RoundText, QuoteText, StartOverText;
    public static GameObject Health;
    public static List<Image> Hearts;
    public static Sprite BrokenHeart;
    public static Dictionary<string, GameObject> Microgames;
    public static Rigidbody2D CavePlayer;

    /// <summary>
    /// This makes only the menu's manager. Program's play command and Report test Menu for this.
    /// </summary>
    public static void MenuScene() => Menu = Make("Menu").AddComponent<MenuManager>();

    public static void GameScene() {
        var camera = Make("Main Camera").AddComponent<Camera>();
        // At z -10 the camera is behind the z 0 plane that Make puts every object on.
        camera.transform.position = new Vector3(0, 0, -10);

        var canvas = Make("Canvas").transform;
        var mainPanel = Make("Main Panel", canvas);
        MainText = Make("Main Text", mainPanel.transform).AddComponent<TMP_Text>();
        StartOverText = Make("Start Over Text", mainPanel.transform).AddComponent<TMP_Text>();
        RoundText = Panel("Round", canvas);
        QuoteText = Panel("Quote", canvas);
        // This panel is hidden at load. Its Main and Start Over texts count as shown only once it
        // is made active.
        mainPanel.SetActive(false);
        Health = Make("Health", canvas);
        Hearts = new List<Image>();
        // Four hearts are made, the same count as startingLives below.
        for (var i = 0; i < 4; i++) {
            var heart = Make("Heart", Health.transform).AddComponent<Image>();
            heart.sprite = Blank("heart");
            Hearts.Add(heart);
        }
        Health.SetActive(false);
        BrokenHeart = Blank("broken heart");

        // The Microgame<T> calls on the next line fill this dictionary, so it must be new first.
        // Loading GameScene again starts it empty.
        Microgames = new Dictionary<string, GameObject>();
        var microgames = new List<MicrogameManager> { Meditation(camera), TheCave(), Shedding(camera) };

        var manager = Make("Game Manager");
        // Each clip lasts its given seconds. clockTickSource starts with the tick clip, and
        // audioSource starts with none.
        manager.AddComponent<GameManager>()
            .SetField("mainText", MainText).SetField("roundText", RoundText).SetField("quoteText", QuoteText).SetField("startOverText", StartOverText)
            .SetField("nextGameClip", Clip("next game", 2)).SetField("successGameClip", Clip("good job", 1.5f)).SetField("failGameClip", Clip("aww man", 1.5f))
            .SetField("speedUpClip", Clip("speed up", 2)).SetField("gameEndClip", Clip("game over", 3))
            .SetField("audioSource", Source(manager, null)).SetField("clockTickSource", Source(manager, Clip("clock tick", 0.2f)))
            .SetField("microgames", microgames)
            .SetField("healthContainer", Health).SetField("healthImages", Hearts).SetField("brokenHeartSprite", BrokenHeart)
            .SetField("startingLives", 4).SetField("speedUpRoundInterval", 3);
    }

    /// <summary>Bubbles at (240, 480), (600, 540) and (960, 480) float down to Gandhi at (600, 120).</summary>
    static MicrogameManager Meditation(Camera camera) {
        var manager = Microgame<MeditationManager>("Meditation", 5, "Pop the bubbles!", "Peace comes from within.");
        var root = manager.transform;
        // World (0, -3) is pixel (600, 120): 600 + 0 × 60 across, 300 − 3 × 60 up.
        var gandhi = Make("Gandhi", root, 0, -3);
        gandhi.tag = "Ghandi";
        Box(gandhi, 2, 2, true);
        var bubbles = new List<MeditationBubble>();
        // (-6, 3) is pixel (240, 480), and (0, 4) is (600, 540).
        foreach (var (x, y) in new[] { (-6f, 3f), (0f, 4f), (6f, 3f) }) {
            var bubble = Make("Bubble", root, x, y);
            var sprite = bubble.AddComponent<SpriteRenderer>();
            sprite.sprite = Blank("bubble");
            Source(bubble, Clip("pop", 0.3f));
            Box(bubble, 1, 1, true);
            bubbles.Add(bubble.AddComponent<MeditationBubble>().SetField("manager", manager).SetField("target", gandhi.transform)
                .SetField("spriteRenderer", sprite).SetField("startPosition", bubble.transform.position));
        }
        manager.SetField("bubbles", bubbles);
        // The event is made here with no listeners.
        manager.hitEvent = new UnityEvent();
        manager.awwAudioSource = Source(manager.gameObject, Clip("aww", 1));
        var cursor = Make("Cursor", root);
        // 1.5 units is a 90-pixel square.
        Box(cursor, 1.5f, 1.5f, true);
        cursor.AddComponent<MeditationCursor>().SetField("cam", camera).SetField("contactBubbles", new List<MeditationBubble>());
        return manager;
    }

    /// <summary>The player starts at x 240 on the ground; a goal stands on the ground at x 600, another
    /// hangs at x 900 where only a jump reaches it. The player walks 5 units (300 pixels) a second.</summary>
    static MicrogameManager TheCave() {
        var manager = Microgame<TheCaveManager>("The Cave", 6, "Find the light!", "The cave you fear holds the treasure.");
        var root = manager.transform;
        var ground = Make("Ground", root, 0, -4);
        // Layer 8 must match the player's ground mask below, 1 << 8 = 256; changing one needs the
        // other.
        ground.layer = 8;
        Box(ground, 20, 1, false);
        // A centre at y -2.5 with a capsule 2 high puts the feet at -3.5, which is the ground
        // box's top (-4 + 1/2). x -6 is pixel 240.
        var body = Make("Player", root, -6, -2.5f);
        CavePlayer = body.AddComponent<Rigidbody2D>();
        var collider = body.AddComponent<CapsuleCollider2D>();
        collider.size = new Vector2(1, 2);
        var player = body.AddComponent<TheCavePlayer>().SetField("speed", 5).SetField("jumpForce", 8).SetField("startPosition", body.transform.position)
            .SetField("rb", CavePlayer).SetField("ground", (LayerMask)(1 << 8)).SetField("col", collider)
            .SetField("groundedSprite", Blank("grounded")).SetField("jumpSprite", Blank("jump"))
            .SetField("bulbGroundedSprite", Blank("bulb grounded")).SetField("bulbJumpSprite", Blank("bulb jump"))
            .SetField("spriteRenderer", body.AddComponent<SpriteRenderer>());
        var goals = new List<TheCaveGoal>();
        // (0, -2.5) is pixel (600, 150), and (5, 0.5) is (900, 330), 3 units higher.
        foreach (var (x, y) in new[] { (0f, -2.5f), (5f, 0.5f) }) {
            var goal = Make("Goal", root, x, y);
            goal.tag = "CaveGoal";
            Box(goal, 1, 1, true);
            goals.Add(goal.AddComponent<TheCaveGoal>().SetField("startEnabled", true));
        }
        manager.SetField("goals", goals).SetField("player", player)
            .SetField("guys", Make("Guys", root, 8, -2.5f).AddComponent<SpriteRenderer>()).SetField("guysStartSprite", Blank("guys"));
        return manager;
    }

    /// <summary>Three pieces side by side around (600, 300); the mouse is a brush 270 pixels wide
    /// that covers all three from there, and none from (600, 480).</summary>
    static MicrogameManager Shedding(Camera camera) {
        var manager = Microgame<SheddingManager>("Shedding", 6, "Shed it all!", "Let go of what weighs you down.");
        var root = manager.transform;
        var pieces = new List<SheddingPiece>();
        // The pieces are 1 unit wide, at pixels 510, 600 and 690.
        foreach (var x in new[] { -1.5f, 0f, 1.5f }) {
            var piece = Make("Piece", root, x, 0);
            pieces.Add(piece.AddComponent<SheddingPiece>().SetField("startPos", piece.transform.position)
                .SetField("col", Box(piece, 1, 1, true)).SetField("rb", piece.AddComponent<Rigidbody2D>())
                .SetField("hitClip", Clip("scratch", 0.2f)).SetField("shedClip", Clip("shed", 0.5f)).SetField("audioSource", Source(piece, null)));
        }
        // y 10 is pixel 900, above the 600-pixel screen, so the mouse is clear of the pieces until
        // it moves.
        var mouse = Make("Mouse", root, 0, 10);
        // At world (0, 0) the brush meets the piece at x 1.5, since 1.5 × 2 = 3 < 4.5 + 1. At
        // world y 3, 3 × 2 = 6 is not < 0.5 + 1, so it meets none.
        Box(mouse, 4.5f, 0.5f, true);
        mouse.AddComponent<SheddingMouse>().SetField("cam", camera);
        manager.SetField("pieces", pieces).SetField("guysSprite", Make("Guys", root, 0, -3).AddComponent<SpriteRenderer>())
            .SetField("sadImage", Blank("sad")).SetField("happyImage", Blank("happy"))
            .SetField("completeSound", Source(manager.gameObject, Clip("complete", 1)));
        return manager;
    }

    /// <summary>
    /// This makes an inactive root under the name, registers it for Report, and gives the manager
    /// music lasting timeToPlay seconds.
    /// </summary>
    static T Microgame<T>(string name, float timeToPlay, string instructions, string quote) where T : MicrogameManager {
        var root = Make(name);
        // The root is inactive so the microgame does not show as live until something activates
        // it.
        root.SetActive(false);
        // This uses the indexer, so a repeated name replaces the earlier entry instead of
        // throwing.
        Microgames[name] = root;
        return root.AddComponent<T>().SetField("musicSource", Source(root, null)).SetField("music", Clip(name + " music", timeToPlay))
            .SetField("TimeToPlay", timeToPlay).SetField("Instructions", instructions).SetField("Quote", quote);
    }

    static TMP_Text Panel(string name, Transform canvas) {
        var panel = Make(name + " Panel", canvas);
        // The panel is hidden, so its text is not reported until the panel is made active.
        panel.SetActive(false);
        return Make(name + " Text", panel.transform).AddComponent<TMP_Text>();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
        var gameObject = new GameObject(name);
        // The parent is set first, so x and y end up as world coordinates.
        gameObject.transform.parent = parent;
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger) {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Source(GameObject gameObject, AudioClip clip) {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// The clip is mono at 44100 Hz, so 2 seconds is 88200 samples. The cast truncates fractions of
    /// a sample.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// The sprite carries only a name; sprites are told apart by reference.
    /// </summary>
    static Sprite Blank(string name) => new() { name = name };
}
