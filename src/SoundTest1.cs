using UnityEngine;

public class SoundTest1 : MonoBehaviour {

    public AudioClip brickHit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlaySound()
    {
        // Plays on a temporary source placed at the camera, which is removed when the clip ends.
        AudioSource.PlayClipAtPoint(brickHit, Camera.main.transform.position);
    }
}
