/*
 * An alien meant to be left alone: it gets a random ship sprite and is simply destroyed when it
 * falls 5 units below the view. Each tap pushes it up, adds one to ClickedBad on its
 * SelfDestructBounds component and plays a sound, and once it is pushed 5 units above the view it
 * is also destroyed.
 */
using UnityEngine;

public class GoodAlienController : MonoBehaviour, ITouched
{
    public AudioClip woosh;

    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = ResourceGod.instance.alienShips[Random.Range(0, ResourceGod.instance.alienShips.Count)];

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < (Camera.main.ViewportToWorldPoint(Vector3.zero).y - 5f))
        {
            Debug.Log("Yay Legal alien!");
            Destroy(gameObject);
        }
        else if (transform.position.y > (Camera.main.ViewportToWorldPoint(Vector3.one).y + 5f))
        {
            Debug.Log("Rejected a good alien!!!");
            Destroy(gameObject);
        }
    }

    public void Touched()
    {
        GetComponent<SelfDestructBounds>().ClickedBad += 1;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 20), ForceMode2D.Impulse);
        AudioSource.PlayClipAtPoint(woosh, Camera.main.transform.position);
    }
}
