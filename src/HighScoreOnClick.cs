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
        // Plugin exceptions are only logged, so a failed open never stops the game.
        try
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("Clicked HighScore\n" + e.Message);
        }
    }
}
