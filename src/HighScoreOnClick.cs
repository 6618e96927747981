/*
 * Unity component whose public method opens the Google Play Games leaderboard screen for one
 * leaderboard constant.
 */
using UnityEngine;

public class HighScoreOnClick : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }


    public void ShowHighScoreS()
    {
        try
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(Constants.leaderboard_build_the_wall);
        }
        catch (System.Exception e)
        {
            // The exception is caught and only its message is logged, so a failed call does not
            // propagate to the caller.
            UnityEngine.Debug.Log("Clicked HighScore\n" + e.Message);
        }
    }
}
