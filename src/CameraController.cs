/*
 * Keeps the camera ahead of the wall: whenever no slide is running and the camera's y minus 5 is
 * below the wall height, a coroutine moves it up one unit, faster the further behind it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {
    public GameOverlord overlord;
    float speed = 1;
    bool moving = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(moving == false)
        {
            if (transform.position.y - 5 < overlord.getWallHeight())
            {
                // Speed is the gap clamped to 1..5; e.g. camera y 5 and wall height 3 give speed
                // 3, so the one-unit slide takes about a third of a second.
                speed = overlord.getWallHeight() - (transform.position.y-5);
                speed = Mathf.Clamp(speed, 1f, 5f);
                StartCoroutine(SlideUpOne());
            }
        }
    }

    public void GoToNewHeight(float height)
    {
    }

    IEnumerator SlideUpOne()
    {
        moving = true;
        var currentSpot = 0f;
        var oldSpot = this.transform.position;
        var newSpot = oldSpot;
        newSpot.y++;
        while (currentSpot <= 1f)
        {
            currentSpot += speed * Time.deltaTime;
            transform.position = Vector3.Slerp(oldSpot, newSpot, currentSpot);
            yield return null;
        }
        moving = false;
    }
}
