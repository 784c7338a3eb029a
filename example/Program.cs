// The engine's part: the scene list, what each scene holds, and frames fed from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// LoadLevel(int) takes its name from this array and loadedLevel is a name's position in it, so
    /// this order fixes each scene's index.
    /// </summary>
    public static readonly string[] Scenes = { "MainMenu", "IntroStory", "Level1", "StoryAfterLevel1",
        "Level2", "StoryAfterLevel2", "Level3", "StoryAfterLevel3" };

    public static void Main(string[] args) {
        // LoadLevel only records the name, so the scene is built on the first frame Play runs.
        Open(args.Length > 0 ? args[0] : "MainMenu");
        for (string line; (line = Console.ReadLine()) != null;) Play(line);
        // Once input ends, every live object is printed, e.g. "Player (-29.00, 0.50, 0.00)" in
        // Vector3's two-decimal format.
        foreach (var g in GameObject.scene) Console.WriteLine(g.name + " " + g.transform.position);
    }

    public static void Open(string scene) {
        // Both must be set before the load, because Application.Frame indexes scenes and calls
        // builder when it applies the pending name.
        Application.scenes = Scenes;
        Application.builder = Build;
        Application.LoadLevel(scene);
    }

    // One line: an optional frame count, then the keys held and "click X Y".
    public static void Play(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int i = 0;
        // A leading number is the frame count and the rest is input, so "10 D" holds D for ten
        // frames; a line without one runs a single frame.
        if (words.Length > 0 && int.TryParse(words[0], out int frames)) i = 1;
        else frames = 1;
        // Keys are cleared per line, so a key is held only for the frames of the line naming it;
        // named on two lines running, it counts as pressed down only once.
        Input.keys.Clear();
        // "click" consumes the next two words as X and Y, and is cleared after the line's first
        // frame; any other word must name a KeyCode, matched ignoring case, or Enum.Parse throws.
        for (; i < words.Length; i++)
            if (words[i] == "click") Input.click = new Vector2(float.Parse(words[++i]), float.Parse(words[++i]));
            else Input.keys.Add(Enum.Parse<KeyCode>(words[i], true));
        while (frames-- > 0) Application.Frame();
    }

    /// <summary>
    /// Story scenes get their script and return early; every other name, all three levels included,
    /// falls through to one shared level layout.
    /// </summary>
    static void Build(string scene) {
        var screen = new GameObject(scene);
        switch (scene) {
            case "MainMenu": screen.AddComponent<TitleScreen>(); return;
            case "IntroStory": screen.AddComponent<IntroStoryScreen>(); screen.AddComponent<LevelTransistion>(); return;
            case "StoryAfterLevel1": screen.AddComponent<AfterLevel1Story>(); return;
            case "StoryAfterLevel2": screen.AddComponent<AfterLevel2Story>(); return;
            case "StoryAfterLevel3": screen.AddComponent<AfterLevel3Story>(); return;
        }
        var ground = Place(new GameObject("Ground"), 0, -0.5f);
        // Layer 8 matches whatIsGround 1 << 8 (256) below, so the ground-check circle finds this
        // object.
        ground.layer = 8;
        // 80 wide around x 0 and 1 tall around y -0.5, its top is y 0, where bodies of height 1
        // rest at y 0.5.
        ground.AddComponent<Collider2D>().size = new Vector2(80, 1);

        // As a prefab it stays out of the scene and only its clones run; with no gravity it flies
        // level, and its trigger collider reports hits without stopping it.
        var bullet = new GameObject("Bullet", prefab: true);
        bullet.AddComponent<bulletController>().speed = 10;
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        var bulletCollider = bullet.AddComponent<Collider2D>();
        bulletCollider.size = new Vector2(0.2f, 0.2f);
        bulletCollider.isTrigger = true;

        var player = Place(new GameObject("Player"), -30, 0.5f);
        var controller = player.AddComponent<PlayerController>();
        controller.Speed = 5;
        controller.jumpHeight = 8;
        controller.whatIsGround = 1 << 8;
        // Transform mirrors a child's x offset by the player's x scale, so the muzzle one unit
        // ahead flips when the player faces left.
        controller.groundCheck = new Transform { parent = player.transform, localPosition = new Vector3(0, -0.5f, 0) };
        controller.shooterLocation = new Transform { parent = player.transform, localPosition = new Vector3(1, 0, 0) };
        controller.healthText = Label("healthText");
        controller.regularBullet = bullet;
        controller.audioclips = new[] { "jump", "hit", "highjump", "oxygen", "health" }.Select(n => new AudioClip { name = n }).ToArray();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();

        new GameObject("Main Camera").AddComponent<Camera>().player = player.transform;
        new GameObject("timerGameObject").AddComponent<UITimer>().timerText = Label("timerText");

        var killText = Label("killText");
        foreach (var (name, x) in new[] { ("blob1", -10f), ("blob2", 15f) }) {
            var enemy = Place(new GameObject(name) { tag = "Enemy" }, x, 0.5f);
            enemy.AddComponent<Enemy>().killText = killText;
            enemy.AddComponent<EnemyMovement>().moveSpeed = 1;
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<Collider2D>();
        }
        // Pickups are bodiless triggers: they neither fall nor act as floors, and overlapping them
        // sends OnTriggerEnter2D.
        foreach (var (tag, x) in new[] { ("Oxygen", -25f), ("Health", -20f), ("HighJump", 0f), ("SlowTime", 5f) })
            Place(new GameObject(tag) { tag = tag }, x, 0.5f).AddComponent<Collider2D>().isTrigger = true;
    }

    static GameObject Place(GameObject g, float x, float y) {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Each label is its own object named as given, so a change logs as "name: value".
    /// </summary>
    static Text Label(string name) => new GameObject(name).AddComponent<Text>();
}
