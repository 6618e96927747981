/*
 * After a one-second grace period, tracks the object's viewport position each frame. Leaving
 * sideways or upward triggers game over only when ClickedBad is at least 2. Dropping below
 * triggers game over when causesDeath is set, and otherwise destroys the object. Game over moves
 * the object back onscreen, freezes and enlarges it, and reports ReasonForDeath to the
 * GameOverlord on the Overlord-tagged object.
 */
using UnityEngine;

public class SelfDestructBounds : MonoBehaviour {

    public bool causesDeath = false;
    private Bounds bounds;
    public int ClickedBad = 0;

    /// <summary>
    /// Seconds before checks begin, so objects still offscreen during their first second are
    /// ignored.
    /// </summary>
    float startCheckingTimer = 1.0f;

    private float distanceForDeath = 20.0f;

    public string ReasonForDeath = "???";

    public void Start()
    {
        
    }

    void Update()
    {
        if(startCheckingTimer > 0)
        {
            startCheckingTimer -= Time.deltaTime;
            return;
        }
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(transform.position);

        // The viewport runs from 0 to 1, and the 0.1 margin means x = 1.05 still counts as
        // onscreen.
        if (viewportPosition.x < -0.1f || viewportPosition.x > 1.1f || viewportPosition.y > 1.1f)
        {
            if (ClickedBad >= 2)
            {
                //need to move the object inside the screen before letting game over finish
                viewportPosition.x = Mathf.Clamp01(viewportPosition.x);
                viewportPosition.y = Mathf.Clamp01(viewportPosition.y);
                // Clamping puts x = 1.3 at the right edge, so the object stays visible on the
                // game-over screen.
                transform.position = Camera.main.ViewportToWorldPoint(viewportPosition);
                GameObject.FindGameObjectWithTag("Overlord").GetComponent<GameOverlord>().Death(ReasonForDeath);
                // Zeroing velocity and gravity keeps the object in place.
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                GetComponent<Rigidbody2D>().gravityScale = 0.0f;
                transform.localScale = 2.0f * Vector3.one;
            }
        }
        else if (viewportPosition.y < -0.1f)
        {
            if (causesDeath)
            {
                viewportPosition.x = Mathf.Clamp01(viewportPosition.x);
                viewportPosition.y = Mathf.Clamp01(viewportPosition.y);
                transform.position = Camera.main.ViewportToWorldPoint(viewportPosition);
                GameObject.FindGameObjectWithTag("Overlord").GetComponent<GameOverlord>().Death(ReasonForDeath);
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                GetComponent<Rigidbody2D>().gravityScale = 0.0f;
                transform.localScale = 2.0f * Vector3.one;
            }
            else
            {
                // Harmless objects that fall below the screen are removed.
                Destroy(gameObject);
            }
        }
    }
}
