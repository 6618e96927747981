/*
 * Holds the round's state: the wall height, the wall's health and whether the player is alive.
 * Brick-tagged taps raise the height and send a brick-laying robot along the new row; bad-brick
 * taps lower health, and reaching zero or a bad alien falling off the bottom ends the round
 * through Death. Death acts only once, records the best height and shows the game-over screen, and
 * Start signs in to Google Play Games so scores can be reported.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameOverlord : MonoBehaviour
{
    int wallHeight;
    public enum BrickType { blue=0, red, green, yellow, black, white };
    public GameObject gameOverScreen;
    public Text wallHeightText;
    public Text failureText;
    [HideInInspector]
    public bool isAlive = true;
    int currentWallHealth = 3;
    int maxWallHealth = 3;
    public string reasonForFailure = "???";
    public GameObject brickLayingRobot;
    public bool isLoggedIn = false;
    public Text scoreLabel;
    public Text bestScoreLabel;
    public GameObject newBest; 
    public GameObject goodMedal; 
    internal void InjureWall()
    {
        // Health starts at 3, so the third call ends the round.
        currentWallHealth--;
        if (currentWallHealth <= 0)
        {
            Death("You tapped too many bad bricks.");
        }
    }

    public void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (isLoggedIn == false)
        {

            // The Play Games client is configured and activated only while not logged in;
            // authentication below runs on every Start and its callback sets isLoggedIn.
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
                new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
                    .RequireGooglePlus()
                    .Build();
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            // recommended for debugging:
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            GooglePlayGames.PlayGamesPlatform.Activate();
        }
        UnityEngine.Social.localUser.Authenticate((bool success) =>
        {
            isLoggedIn = success;
        });

        if (Advertisement.IsReady("video"))
        {
            Debug.Log("derp");
        }


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MakeTheWallHigher()
    {
        wallHeight++;
        // Shows the height followed by an apostrophe, e.g. 7'.
        wallHeightText.text = "" + getWallHeight() + "'";
    }

    public int getWallHeight()
    {
        return wallHeight;
    }

    internal void LaySomeBricks()
    {

        var source = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, 0));

        // Places the robot 2 units left of the view's left edge, on the row at the current wall
        // height.
        var brickLoc = new Vector3(source.x - 2, getWallHeight(), 0f);
        Instantiate(brickLayingRobot, brickLoc, Quaternion.identity);
    }
    internal void Death(string reasonForDeath)
    {
        // A second call after the round has ended does nothing.
        if (isAlive == true)
        {
            scoreLabel.text = "" + getWallHeight();
            var currentBest = PlayerPrefs.GetInt("WallHeight",0);
            if(getWallHeight() > currentBest )
            {
                // The medal needs a previous best above 10 that was beaten; e.g. best 12 and
                // height 15 show the medal and new-best marker and save 15, while best 8 and
                // height 15 show only the marker.
                if(currentBest > 10)
                {
                    goodMedal.SetActive(true);
                }
                newBest.SetActive(true);
                currentBest = getWallHeight();
                PlayerPrefs.SetInt("WallHeight", getWallHeight());
                PlayerPrefs.Save();

            }
            bestScoreLabel.text = "" + currentBest;
            if (isLoggedIn == true)
            {
                // Reported only when authentication succeeded; the result callback ignores whether
                // reporting worked.
                Social.ReportScore(getWallHeight(), Constants.leaderboard_build_the_wall, (bool success) =>
                {
                });
            }

            gameOverScreen.SetActive(true);
            failureText.text = "FAILURE:\n" + reasonForDeath;
            isAlive = false;
        }
    }
    internal void LaySomeBricks(Sprite brickToLay)
    {
       
        var source = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, 0));

        // Starts 4 units left of the view's edge and passes the tapped brick's sprite, so every
        // brick the robot drops matches it.
        var brickLoc = new Vector3(source.x - 4, getWallHeight(), 0f);
        var b =Instantiate(brickLayingRobot, brickLoc, Quaternion.identity) as GameObject;
        b.GetComponent<BrickLayingRobot>().setType(brickToLay);
    }

    int GetBrickColorIndex(string type)
    {
        // Matching ignores case; "red" and any unknown name both give 5.
        type = type.ToLower();
        switch (type)
        {
            case "blue":
                return 0;
            case "green":
                return 1;
            case "black":
                return 2;
            case "white":
                return 3;
            case "yellow":
                return 4;
            case "red":
            default:
                return 5;
        }
    }

    public void Death()
    {
        Death("???");
    }
}
