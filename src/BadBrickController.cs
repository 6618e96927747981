using UnityEngine;

public class BadBrickController : MonoBehaviour, ITouched
{
    public AudioClip woosh;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// A tap on a bad brick damages the wall and removes the brick.
    /// </summary>
    public void Touched()
    {
       FindObjectOfType<GameOverlord>().InjureWall();
        AudioSource.PlayClipAtPoint(woosh, Camera.main.transform.position);
        Destroy(gameObject);
    }
}
