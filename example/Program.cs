// The start: does the host's part that the Unity player does for the game. It builds the scene and
// the prefabs that the scene file would hold, runs frames, hands taps and button presses to the
// scripts and prints what the screen shows. Commands, one a line: wait SECONDS, tap X Y (screen
// pixels from the bottom left), press NAME.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The screen's size in pixels. With the camera's orthographic size of 5, the view is 10 world
    /// units high and 5 * 540 / 960 = 2.8125 units either side of the camera's x. Screen scales
    /// viewport points by these sizes, and tap takes the same pixels.
    /// </summary>
    public const int Width = 540, Height = 960;

    public static void Main()
    {
        // The screen is printed once before any command, so the opening view shows even with empty
        // input.
        Start();
        Console.Write(Screen());
        // Reads commands until input ends, and prints the screen after each one, even when the
        // command matched no case.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
            Console.Write(Screen());
        }
    }

    public static void Start()
    {
        Engine.AddScene("Main", Build);
        Engine.LoadScene("Main");
    }

    public static void Run(string command)
    {
        // Empty entries are dropped, so repeated spaces do no harm. A blank line gives no words,
        // FirstOrDefault gives null, and no case runs.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are parsed with the invariant culture, so "0.5" reads the same under any locale.
        // A missing word throws IndexOutOfRangeException and malformed text throws
        // FormatException; neither is caught here.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // The test comes before each frame, so the time is rounded up to whole frames. For
                // example, "wait 0.05" runs frames at t = 0, 0.02 and 0.04, which is three frames,
                // and "wait 0" runs none.
                for (var t = 0f; t < Number(1); t += Time.deltaTime)
                    Engine.Frame();
                break;
            case "tap":
                // A tap is one Engine.Tap, which is exactly one frame with the mouse button down.
                Engine.Tap(new Vector3(Number(1), Number(2), 0f));
                break;
            case "press":
                // The rest of the words are joined with single spaces, so "press Play Again" looks
                // for the object named "Play Again". GameObject.Find only sees active objects, so
                // the Game Over buttons can be found only while that screen is shown.
                var button = GameObject.Find(string.Join(" ", words.Skip(1)))?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no such button shown");
                else
                    button.onClick();
                // The frame runs whether or not a button was found. A scene load asked for by the
                // click is therefore carried out at this frame's end.
                Engine.Frame();
                break;
        }
    }

    /// <summary>A line for each sprite in view (object, sprite, screen x and y), then the texts shown.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var g in Engine.Active())
        {
            // A sprite name wins over a particle material's name. Objects with neither, such as
            // the camera and the labels, are not printed.
            var shown = g.GetComponent<SpriteRenderer>()?.sprite?.name ?? g.GetComponent<ParticleSystemRenderer>()?.material?.name;
            // Bounds are inclusive on both sides. For example, an object at world (0, 5) under the
            // camera at (0, 5) has viewport (0.5, 0.5) and prints at "270 480".
            var v = Camera.main.WorldToViewportPoint(g.transform.position);
            if (shown != null && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
                screen.AppendLine($"{g.name} {shown} {v.x * Width:0} {v.y * Height:0}");
        }
        // Only active labels are listed, so the Game Over texts appear only while their parent is
        // active. Newlines become spaces, so each label stays on one line.
        foreach (var text in Engine.Active().Select(g => g.GetComponent<Text>()).Where(t => t != null))
            screen.AppendLine(text.name + ": " + text.text.Replace("\n", " "));
        return screen.ToString();
    }

    static void Build()
    {
        var camera = new GameObject("Main Camera");
        // At y 5 the view spans world y 0 to 10 and x from -2.8125 to 2.8125.
        camera.transform.position = new Vector3(0f, 5f, -10f);
        var view = camera.AddComponent<Camera>();
        view.pixelWidth = Width;
        view.pixelHeight = Height;
        var boss = new GameObject("BossMan") { tag = "Overlord" };
        var overlord = boss.AddComponent<GameOverlord>();
        camera.AddComponent<CameraController>().overlord = overlord;
        new GameObject("ResourceGod").AddComponent<ResourceGod>();
        new GameObject("Player").AddComponent<PlayerClickerController>().overlord = overlord;

        overlord.wallHeightText = Label("Wall Height", "0'", null);
        var gameOver = new GameObject("Game Over");
        // Every label parented to this object takes its inactive state. Those labels stay hidden,
        // and Find cannot reach them, until the object is activated.
        gameOver.SetActive(false);
        overlord.gameOverScreen = gameOver;
        overlord.failureText = Label("Failure", "", gameOver);
        overlord.scoreLabel = Label("Score", "", gameOver);
        overlord.bestScoreLabel = Label("Best", "", gameOver);
        overlord.newBest = Label("New Best", "NEW BEST!", gameOver).gameObject;
        overlord.goodMedal = Label("Medal", "a medal", gameOver).gameObject;
        // These two are inactive themselves, so they stay hidden even after the Game Over screen
        // shows, until each is activated.
        overlord.newBest.SetActive(false);
        overlord.goodMedal.SetActive(false);
        // Each button's onClick is bound straight to the script's method, which is what "press
        // NAME" invokes.
        var playAgain = Label("Play Again", "button", gameOver).gameObject.AddComponent<PlayAgainButton>();
        playAgain.gameObject.AddComponent<Button>().onClick = playAgain.PlayAgain;
        var highScores = Label("High Scores", "button", gameOver).gameObject.AddComponent<HighScoreOnClick>();
        highScores.gameObject.AddComponent<Button>().onClick = highScores.ShowHighScoreS;
        var sound = Label("Sound", "button", null).gameObject.AddComponent<SoundTest1>();
        // This clip's name is what PlayClipAtPoint prints as "sound: brick hit".
        sound.brickHit = new AudioClip { name = "brick hit" };
        sound.gameObject.AddComponent<Button>().onClick = sound.PlaySound;

        // Prefabs stay out of the scene and only their Instantiate copies run. Registering this
        // one in Engine.assets makes Resources.Load("GoodBrickParticles") return it, and Burst
        // limits each copy's lifetime.
        var particles = Engine.Prefab("GoodBrickParticles");
        particles.AddComponent<ParticleSystemRenderer>();
        particles.AddComponent<Burst>();
        Engine.assets["GoodBrickParticles"] = particles;
        // The wall brick has a renderer but no sprite, so Screen skips it until a sprite is set.
        var wallBrick = Engine.Prefab("Wall Brick");
        wallBrick.AddComponent<SpriteRenderer>();
        var robot = Engine.Prefab("Robot");
        robot.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "robot" };
        var layer = robot.AddComponent<BrickLayingRobot>();
        layer.brick = wallBrick;
        // The robot's spawnPoint points at the robot itself. Instantiate remaps references to the
        // original onto the copy, so each robot copy's spawnPoint is that copy.
        layer.spawnPoint = robot;
        overlord.brickLayingRobot = robot;

        var spawner = new GameObject("Spawner").AddComponent<BrickSpawnerController>();
        spawner.overlord = overlord;
        spawner.brick = Item("Good Brick", true);
        spawner.brick.tag = "Brick";
        spawner.brick.AddComponent<GoodBrickController>().woosh = new AudioClip { name = "good brick" };
        spawner.brick.AddComponent<SelfDestructBounds>();
        spawner.badBrick = Item("Bad Brick", true);
        spawner.badBrick.AddComponent<BadBrickController>().woosh = new AudioClip { name = "bad brick" };
        spawner.badBrick.AddComponent<SelfDestructBounds>();
        spawner.badAlienPrefabs = new[] { Item("Bad Alien", false) };
        spawner.badAlienPrefabs[0].AddComponent<BadAlienController>().woosh = new AudioClip { name = "bad alien" };
        spawner.goodAlienPrefab = Item("Good Alien", false);
        spawner.goodAlienPrefab.AddComponent<GoodAlienController>().woosh = new AudioClip { name = "good alien" };
        // Only the good alien's bounds carry a death reason. The tests expect this sentence in the
        // Failure label.
        spawner.goodAlienPrefab.AddComponent<SelfDestructBounds>().ReasonForDeath = "You turned away a friendly alien.";
    }

    /// <summary>
    /// A null parent leaves the label at the top level, so it shows from the start. Otherwise the
    /// label shows only while its parent is active.
    /// </summary>
    static Text Label(string name, string text, GameObject parent)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        var label = g.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every item is a prefab with a sprite renderer, a body that Engine moves under gravity, and a
    /// collider for tap hits. Only bricks also get BasicGameObject.
    /// </summary>
    static GameObject Item(string name, bool brick)
    {
        var g = Engine.Prefab(name);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<CircleCollider2D>();
        if (brick)
            g.AddComponent<BasicGameObject>();
        return g;
    }

    /// <summary>The end of a one-shot particle system: the burst goes once it has played.</summary>
    class Burst : MonoBehaviour
    {
        /// <summary>
        /// One second is about 50 frames of 0.02 s. The Destroy takes effect at the end of the
        /// frame in which life drops below zero.
        /// </summary>
        float life = 1f;

        void Update()
        {
            if ((life -= Time.deltaTime) < 0f)
                Destroy(gameObject);
        }
    }
}
