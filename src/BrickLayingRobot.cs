/*
 * Moves right at a constant speed and drops a brick, using the sprite given through setType, at
 * each 2-unit step that spawnPoint passes, then destroys itself once its drop spot is past the
 * right edge of the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickLayingRobot : MonoBehaviour {
    public GameObject brick;
    public GameObject spawnPoint;
    public float speed = 10f;
    private Sprite sprite;

	// Use this for initialization
	void Start () {
        StartCoroutine(BrickLaunch());

    }
	
	// Update is called once per frame
	void Update () {
        var newPos = transform.position;
        newPos.x += speed * Time.deltaTime;
        transform.position = newPos;
		
	}

    IEnumerator BrickLaunch()
    {
        yield return 0;
        var DropSpot = spawnPoint.transform.position;
        // Rounding snaps bricks to whole units; e.g. a spawn point at 3.4 starts the spot at 3, so
        // the first brick is dropped at 5 once spawnPoint passes 5.
        DropSpot.x = Mathf.Round(DropSpot.x);
        while (true)
        {
            if(spawnPoint.transform.position.x > DropSpot.x + 2)
            {
                DropSpot.x += 2;
                // z grows more negative as the row moves away from y 0, so each row is drawn at
                // its own depth.
                DropSpot.z = -Mathf.Abs(DropSpot.y) / 10;
                var br = Instantiate(brick, DropSpot, Quaternion.identity) as GameObject;
                br.GetComponentInChildren<SpriteRenderer>().sprite = sprite;
            }

            var newloc = Camera.main.WorldToViewportPoint(DropSpot);
            if(newloc.x > 1.1f)
            {
                Destroy(this.gameObject);
            }
        yield return null;
        }
     
    }

    internal void setType(Sprite newSprite)
    {
        sprite = newSprite;
    }
}
