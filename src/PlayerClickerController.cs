/*
 * Turns a primary click or tap into touches: it finds a collider within 0.5 units of the pointer,
 * calls its ITouched handler, and for Brick-tagged objects raises the wall and sends a robot with
 * that brick's sprite.
 */
using UnityEngine;

public class PlayerClickerController : MonoBehaviour
{
    public GameOverlord overlord;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(overlord.isAlive == false)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mp = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
            mp.z = 0;
            Collider2D c = Physics2D.OverlapCircle(mp, 0.5f);
            if (c != null)
            {
                var t = c.transform.GetComponent<ITouched>();
                if (t != null)
                {
                    t.Touched();
                }
                // Runs after Touched even when Touched destroyed the brick, because Destroy takes
                // effect at the end of the frame and the sprite can still be read.
                if (c.transform.tag == "Brick" && overlord != null)
                {
                    overlord.MakeTheWallHigher();
                    overlord.LaySomeBricks(c.GetComponent<SpriteRenderer>().sprite);

                }
            }
        }
    }
}
