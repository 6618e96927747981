/*
 * Drives an alien that gets a random ship sprite from ResourceGod and ends the round if it falls
 * more than 5 units below the view's bottom edge. Each tap adds an upward impulse and a sound, and
 * once it rises 5 units above the top edge it is destroyed instead.
 */
using UnityEngine;

public class BadAlienController : MonoBehaviour, ITouched
{
    public AudioClip woosh;

    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = ResourceGod.instance.alienShips[Random.Range(0, ResourceGod.instance.alienShips.Count)];

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < (Camera.main.ViewportToWorldPoint(Vector3.zero).y - 5f))
        {
            GameObject.Find("BossMan").GetComponent<GameOverlord>().Death();
        }
        else if (transform.position.y > (Camera.main.ViewportToWorldPoint(Vector3.one).y + 5f))
        {
            Debug.Log("Stopped Bad Alien!!");
            Destroy(gameObject);
        }
    }

    public void Touched()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 20), ForceMode2D.Impulse);
        AudioSource.PlayClipAtPoint(woosh, Camera.main.transform.position);
    }
}
