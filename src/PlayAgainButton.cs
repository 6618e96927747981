/*
 * Reloads the current scene, showing a video ad first on every second replay if one is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PlayAgainButton : MonoBehaviour {

    /// <summary>
    /// Static, so the count survives scene reloads.
    /// </summary>
    public static int GamesPlayed = 0;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayAgain()
    {
        GamesPlayed += 1;
        // Counts 2, 4, 6 and so on qualify; if no ad is ready, the scene reloads immediately.
        if(GamesPlayed >= 2 && GamesPlayed % 2 == 0 && Advertisement.IsReady("video"))
        {
            Debug.Log("Playing Ad");
            // The reload runs whatever the ad result is.
            Advertisement.Show("video", new ShowOptions { resultCallback = result => {
                ReloadLevel();
            }});
        }
        else
        {
            ReloadLevel();
        }
    }

    private void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
