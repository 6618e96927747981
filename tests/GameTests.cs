using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through its commands. The engine stand-in is static, so the tests run
/// one at a time, each from a fresh scene.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The overlord is looked up on each use, so after Play Again reloads the scene it is the newly
    /// built one.
    /// </summary>
    static GameOverlord Overlord => UnityEngine.Object.FindObjectOfType<GameOverlord>();

    static void Begin(int best = 0)
    {
        // Drives the example's scene through Program.Start and Program.Run and checks what the
        // player would see: the active objects, the label texts, viewport positions from the main
        // camera, and console output captured by swapping Console.Out. Begin stores a best score,
        // seeds UnityEngine.Random and builds the scene, so a test sees the same launches on every
        // run. Wait steps 0.02-second frames and, unless told otherwise, taps bad aliens low in
        // view, so the game lives while a test waits for the item it needs. WaitFor and
        // WaitForDeath give up after 3000 frames, which is 60 simulated seconds. Engine,
        // PlayerPrefs, Social and PlayAgainButton.GamesPlayed are static, so their state carries
        // from one test to the next.
        PlayerPrefs.SetInt("WallHeight", best);
        // With seed 7, UnityEngine.Random gives the same sequence on every run, so the same items
        // launch at the same frames.
        UnityEngine.Random.InitState(7);
        Program.Start();
        // One frame runs Start on every behaviour before the test acts.
        Wait(0.02f);
    }

    /// <summary>
    /// Anything with a Rigidbody2D counts as an item: the launched bricks and aliens. Prefabs are
    /// kept out of the scene, so they never count.
    /// </summary>
    static IEnumerable<GameObject> Items() => Engine.Active().Where(g => g.GetComponent<Rigidbody2D>() != null);

    static Vector3 Viewport(GameObject g) => Camera.main.WorldToViewportPoint(g.transform.position);

    static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    /// <summary>Runs time a frame at a time; a defending player taps bad aliens falling low in view.</summary>
    static void Wait(float seconds, bool defend = true)
    {
        // The time is rounded to whole frames: Wait(0.02f) runs 1 frame and Wait(2f) runs 100,
        // each one a "wait 0.02" command.
        for (var frames = Mathf.Round(seconds / Time.deltaTime); frames > 0; frames--)
        {
            Program.Run("wait 0.02");
            // A defending player taps the first bad alien falling through the lowest quarter of
            // the view. With defend false, nothing is tapped and an alien can fall through.
            var alien = defend ? Falling<BadAlienController>(0f, 0.25f) : null;
            if (alien != null)
                Tap(alien);
        }
    }

    /// <summary>
    /// Requiring a negative y velocity skips items that are still rising. Both viewport bounds are
    /// exclusive.
    /// </summary>
    static GameObject Falling<T>(float low, float high) => Items().FirstOrDefault(g =>
        g.GetComponent<T>() != null && g.GetComponent<Rigidbody2D>().velocity.y < 0 && Viewport(g).y > low && Viewport(g).y < high);

    static GameObject WaitFor<T>()
    {
        // Returns null if nothing falls through the top 70% of the view within 3000 frames.
        for (var i = 0; i < 3000 && Falling<T>(0.3f, 1f) == null; i++)
            Wait(0.02f);
        return Falling<T>(0.3f, 1f);
    }

    /// <summary>
    /// The finally block restores the console even if the command throws, so later output is not
    /// lost to the captured writer.
    /// </summary>
    static string Output(string command)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Program.Run(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Viewport (0.5, 0.5) becomes "tap 270 480", in the pixels that Program.Run expects.
    /// </summary>
    static string Tap(GameObject g) => Output($"tap {Viewport(g).x * Program.Width:0} {Viewport(g).y * Program.Height:0}");

    static void WaitForDeath()
    {
        // Bad aliens are left alone, so one can fall through. The loop stops at the first frame in
        // which the overlord is no longer alive.
        for (var i = 0; i < 3000 && Overlord.isAlive; i++)
            Wait(0.02f, false);
    }

    [Fact]
    public void WavesOfAllFourKindsRiseFromBelowTheScreenIntoView()
    {
        Begin();
        var kinds = new HashSet<Type>();
        var launches = new List<float>();
        var known = new HashSet<GameObject>();
        for (var i = 0; i < 3000 && kinds.Count < 4; i++)
        {
            // HashSet.Add is true only the first time an item is seen, so each item is checked
            // once, at the frame it appears. Items of one wave therefore share a launch time.
            foreach (var item in Items().Where(known.Add))
            {
                var velocity = item.GetComponent<Rigidbody2D>().velocity;
                // The rise to the peak is v² / (2 * 9.81); for example, v = 10 climbs about 5.1
                // units.
                var peak = item.transform.position + new Vector3(0f, velocity.y * velocity.y / (2 * 9.81f), 0f);
                // A launch 0.5 units below a 10-unit view sits at viewport y -0.05.
                Assert.InRange(Viewport(item).y, -0.1f, 0f);
                Assert.InRange(Camera.main.WorldToViewportPoint(peak).y, 0.3f, 1f);
                kinds.Add(item.GetComponent<ITouched>().GetType());
                launches.Add(Time.time);
            }
            Wait(0.02f);
        }
        Assert.Equal(4, kinds.Count);
        // Each distinct launch time is one wave. Zip pairs every wave with the one before it, and
        // successive waves must be more than 0.39 s apart.
        var waves = launches.Distinct().ToList();
        Assert.All(waves.Skip(1).Zip(waves, (next, last) => next - last), gap => Assert.True(gap > 0.39f));
        var colours = new[] { "blue", "red", "green", "yellow", "black", "white" };
        Assert.All(Items().Where(g => g.tag == "Brick"), g => Assert.Contains(g.GetComponent<SpriteRenderer>().sprite.name, colours));
        Assert.All(Items().Where(g => g.GetComponent<BadAlienController>() != null), g => Assert.Contains(g.GetComponent<SpriteRenderer>().sprite.name, new[] { "rocket", "saucer" }));
    }

    [Fact]
    public void TappingAGoodBrickRaisesTheWallAndARobotLaysItAcross()
    {
        Begin();
        var brick = WaitFor<GoodBrickController>();
        var sprite = brick.GetComponent<SpriteRenderer>().sprite.name;
        Assert.Contains("sound: good brick", Tap(brick));
        Assert.DoesNotContain(brick, Engine.Active());
        // The burst's material takes the tapped brick's sprite name, so the particles match the
        // brick's colour.
        Assert.Equal(sprite, UnityEngine.Object.FindObjectOfType<ParticleSystemRenderer>().material.name);
        Assert.Equal("1'", Text("Wall Height"));
        Assert.Equal(1f, UnityEngine.Object.FindObjectOfType<BrickLayingRobot>().transform.position.y);
        Wait(2f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<BrickLayingRobot>());
        var laid = Engine.Active().Where(g => g.name == "Wall Brick(Clone)").ToList();
        // The robot lays a row of five bricks, 2 units apart and centred on x 0.
        Assert.Equal(new[] { -4f, -2f, 0f, 2f, 4f }, laid.Select(g => g.transform.position.x));
        Assert.All(laid, g => Assert.Equal((1f, sprite), (g.transform.position.y, g.GetComponent<SpriteRenderer>().sprite.name)));
        // The camera rose by one unit, from 5 to 6, checked to three decimal places.
        Assert.Equal(6f, Camera.main.transform.position.y, 3);
    }

    [Fact]
    public void TappingABadBrickRemovesItAndTheWallDoesNotGrowAndTheThirdEndsTheGame()
    {
        Begin();
        var brick = WaitFor<BadBrickController>();
        Assert.Contains("sound: bad brick", Tap(brick));
        Assert.DoesNotContain(brick, Engine.Active());
        Assert.Equal("0'", Text("Wall Height"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<BrickLayingRobot>());
        Tap(WaitFor<BadBrickController>());
        Assert.True(Overlord.isAlive);
        Tap(WaitFor<BadBrickController>());
        Assert.Equal("FAILURE:\nYou tapped too many bad bricks.", Text("Failure"));
    }

    [Fact]
    public void ABadAlienTappedUpIsRemovedAndOneThatFallsThroughEndsTheGame()
    {
        Begin();
        var alien = WaitFor<BadAlienController>();
        Assert.Contains("sound: bad alien", Tap(alien));
        // A tapped bad alien is thrown upward at more than 10 units a second.
        Assert.True(alien.GetComponent<Rigidbody2D>().velocity.y > 10f);
        Wait(3f);
        Assert.DoesNotContain(alien, Engine.Active());
        Assert.True(Overlord.isAlive);
        WaitForDeath();
        Assert.Equal("FAILURE:\n???", Text("Failure"));
        Assert.Contains(Items(), g => g.GetComponent<BadAlienController>() != null && Viewport(g).y < -0.5f);
    }

    [Fact]
    public void AGoodAlienLeftAloneFallsAwayAndOneTappedTwiceOutOfViewEndsTheGame()
    {
        Begin();
        var alien = WaitFor<GoodAlienController>();
        Wait(4f);
        Assert.DoesNotContain(alien, Engine.Active());
        Assert.True(Overlord.isAlive);
        alien = WaitFor<GoodAlienController>();
        Assert.Contains("sound: good alien", Tap(alien));
        Tap(alien);
        Wait(1f);
        Assert.False(Overlord.isAlive);
        Assert.Equal("FAILURE:\nYou turned away a friendly alien.", Text("Failure"));
        // After the second tap the alien is still in view near the top when the game ends.
        Assert.InRange(Viewport(alien).y, 0.9f, 1f);
    }

    [Fact]
    public void ABrickThatFallsOffTheBottomIsRemoved()
    {
        Begin();
        var brick = WaitFor<GoodBrickController>();
        Wait(4f);
        Assert.DoesNotContain(brick, Engine.Active());
        Assert.Equal("0'", Text("Wall Height"));
    }

    [Fact]
    public void GameOverShowsTheScoreKeepsTheBestAndStopsPlay()
    {
        Begin();
        Tap(WaitFor<GoodBrickController>());
        WaitForDeath();
        // Text gives null for the medal because Find only sees active objects, so a hidden medal
        // reads as null.
        Assert.Equal(("1", "1", "NEW BEST!", null), (Text("Score"), Text("Best"), Text("New Best"), Text("Medal")));
        Assert.Contains("WallHeight=1", File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
        // After death a tap must not push the alien up: its fall speed keeps growing.
        var alien = Items().First(g => g.GetComponent<BadAlienController>() != null && Viewport(g).y < 0f);
        var falling = alien.GetComponent<Rigidbody2D>().velocity.y;
        Tap(alien);
        Assert.True(alien.GetComponent<Rigidbody2D>().velocity.y < falling);
        Wait(1f, false);
        var items = Items().ToList();
        Wait(2f, false);
        // Nothing new is launched once the game is over.
        Assert.Empty(Items().Except(items));
    }

    [Theory]
    [InlineData(11, 12, "NEW BEST!", "a medal")]
    [InlineData(10, 12, "NEW BEST!", null)]
    [InlineData(12, 12, null, null)]
    public void TheNewBestAndTheMedalShowOnlyWhenTheBestIsBeaten(int best, int height, string newBest, string medal)
    {
        Begin(best);
        for (var i = 0; i < height; i++)
            Overlord.MakeTheWallHigher();
        Overlord.Death();
        // Beating 10 with 12 shows only the new best, beating 11 with 12 also shows the medal, and
        // a tie shows neither. The saved best is the larger of the two values.
        Assert.Equal((newBest, medal, "" + Math.Max(best, height)), (Text("New Best"), Text("Medal"), Text("Best")));
        Assert.Equal(Math.Max(best, height), PlayerPrefs.GetInt("WallHeight", 0));
    }

    [Fact]
    public void PlayAgainReloadsTheSceneWithANewWave()
    {
        Begin();
        Overlord.MakeTheWallHigher();
        Overlord.Death();
        Program.Run("press Play Again");
        Assert.True(Overlord.isAlive);
        Assert.Equal(("0'", null), (Text("Wall Height"), Text("Failure")));
        // The press ran one frame, and the reload happened at its end, so no item has been
        // launched yet.
        Assert.Empty(Items());
        Assert.NotNull(WaitFor<ITouched>());
    }

    [Fact]
    public void TheAdShowsBeforeEverySecondReplayOnly()
    {
        // GamesPlayed is static and outlives scene loads, so it is reset here for the count of
        // replays to start at zero.
        PlayAgainButton.GamesPlayed = 0;
        Begin();
        var ads = new List<bool>();
        for (var i = 0; i < 4; i++)
        {
            Overlord.Death();
            ads.Add(Output("press Play Again").Contains("ad: video"));
        }
        // The ad shows before the 2nd and 4th replays only.
        Assert.Equal(new[] { false, true, false, true }, ads);
    }

    [Fact]
    public void HighScoresShowTheScoresReportedAtGameOver()
    {
        Begin();
        for (var i = 0; i < 3; i++)
            Overlord.MakeTheWallHigher();
        Overlord.Death();
        // Lines are trimmed to drop any carriage return. The first line is the board's header.
        var board = Output("press High Scores").Split('\n').Select(l => l.Trim()).ToList();
        Assert.Equal("leaderboard " + Constants.leaderboard_build_the_wall + ":", board[0]);
        Assert.Contains("3", board);
    }

    [Fact]
    public void TheSoundButtonPlaysTheBrickHitClip()
    {
        Begin();
        Assert.Contains("sound: brick hit", Output("press Sound"));
    }
}
